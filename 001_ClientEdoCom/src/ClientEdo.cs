/*
 * Exposes two operations to COM clients, each handing the work to another library: directory
 * loading goes through LoadDiadoc and text extraction through InnerTextClass.
 */
using QuasaNex.Load;
using System;
using System.Runtime.InteropServices;
using TextReader;

namespace ClientEdoCom {
    [Guid("E278AAE0-64F3-4356-A5E7-95C0919550CE")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ClientEdo : IClientEdo {
        public int LoadDocuments(string dirPath, bool scanSubdir) {
            // A new loader is built on every call, and this class keeps no fields, so nothing is
            // shared between calls.
            return new LoadDiadoc(dirPath, scanSubdir).Loading();
        }

        public string ReadText(byte[] bytes, string extention) {
            return InnerTextClass.GetInnerText(bytes, extention);
        }
    }
}

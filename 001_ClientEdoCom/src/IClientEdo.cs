/*
 * Declares the COM-visible interface that ClientEdo implements, and its fixed Guid identifies the
 * interface to COM clients.
 */
using System;
using System.Runtime.InteropServices;

namespace ClientEdoCom {
    [Guid("356784BD-F891-4D47-9931-30889962E498")]
    [ComVisible(true)]
    public interface IClientEdo {
        int LoadDocuments(string dirPath, bool scanSubdir);

        string ReadText(byte[] bytes, string extention);
    }
}

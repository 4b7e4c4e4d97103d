using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace QuasaNex.Forms.DossierForms.Upload
{
    /// <summary>
    /// Reads the virtual files of a mail drag from Outlook: "FileGroupDescriptor" gives their names (parsed from
    /// the FILEGROUPDESCRIPTOR block, ANSI or wide), "FileContents" their contents, one stream per name.
    /// </summary>
    public class OutlookDataObject
    {
        private readonly IDataObject _data;

        public OutlookDataObject(IDataObject data) => _data = data;

        public object GetData(string format)
        {
            if (format == "FileGroupDescriptor")
            {
                var wide = _data.GetDataPresent("FileGroupDescriptorW");
                var block = ToBytes(_data.GetData(wide ? "FileGroupDescriptorW" : "FileGroupDescriptor"));
                // cItems, then FILEDESCRIPTOR records: 72 bytes of fields and a 260-character name.
                int count = BitConverter.ToInt32(block, 0), size = wide ? 592 : 332;
                return Enumerable.Range(0, count).Select(i => (wide ? Encoding.Unicode : Encoding.Default)
                    .GetString(block, 4 + i * size + 72, size - 72).Split('\0')[0]).ToArray();
            }
            if (format == "FileContents")
            {
                var contents = _data.GetData("FileContents");
                return contents as MemoryStream[] ?? new[] { new MemoryStream(ToBytes(contents)) };
            }
            return _data.GetData(format);
        }

        private static byte[] ToBytes(object data)
        {
            if (data is byte[] bytes) return bytes;
            var ms = new MemoryStream();
            ((Stream)data).CopyTo(ms);
            return ms.ToArray();
        }
    }
}

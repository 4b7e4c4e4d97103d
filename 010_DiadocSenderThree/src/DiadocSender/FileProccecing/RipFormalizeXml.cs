/*
 * Loads an XML file into an XDocument during construction. If loading throws for any reason,
 * including an unreadable file, it falls back to an empty document.
 */
using System;
using System.IO;
using System.Xml.Linq;

namespace DiadocSender.FileProccecing
{
    public class RipFormalizeXml
    {
        private XDocument xDoc;

        public RipFormalizeXml(FileInfo file)
        {
            // Initialize reads xFile.FullName, so xFile must be set before it runs.
            xFile = file;
            Initialize();
        }

        public FileInfo xFile { get; }

        private void Initialize()
        {
            try
            {
                xDoc = XDocument.Load(xFile.FullName);
            }
            catch (Exception)
            {
                xDoc = new XDocument();
            }
        }

        public void Xxx()
        {
        }
    }
}

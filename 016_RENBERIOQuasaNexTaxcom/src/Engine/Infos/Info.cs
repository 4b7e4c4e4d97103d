/*
 * Base for parsed exchange files: each subclass supplies a parser bound to itself, and loading
 * from a stream or a file runs that parser to fill the subclass's fields. A nullable request time
 * is kept alongside and starts as null.
 */
using System;
using System.IO;

namespace RENBERIO.QuasaNex.Taxcom.Engine.Infos
{
    public abstract class Info
    {
        protected abstract Parsers.parserXml getParser(Stream stream);

        private DateTime? _rqDateTime;
        public DateTime? RequestDateTime => _rqDateTime;

        public void setRqDateTime(DateTime? dt)
        {
            _rqDateTime = dt;
        }

        public Info() {
            _rqDateTime = null;
        }

        public void loadFromStream(Stream stream)
        {
            getParser(stream).parse();
        }

        public void loadFromFile(string fileName)
        {
            using (var streamToRead = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                loadFromStream(streamToRead);
            }
        }
    }
}

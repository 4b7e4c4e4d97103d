/*
 * Base for every extractor. The constructor accepts either a FileInfo or a byte array and exposes
 * it as ThatFile or Bytes. CreateTmpFile writes Bytes to disk for tools that need a path. Any
 * other argument leaves both properties null.
 */
using NLog;
using System;
using System.IO;

namespace TextReader
{
    public abstract class ExtractTextAbstract
    {
        internal readonly Logger _logger = LogManager.GetCurrentClassLogger();
        public ExtractTextAbstract(object innerInfo)
        {
            if (innerInfo is FileInfo)
            {
                this.ThatFile = innerInfo as FileInfo;
                // Paths longer than 260 characters (the classic Windows MAX_PATH) also get their
                // content loaded into Bytes, so methods that prefer Bytes work from a short
                // temporary copy.
                if (this.ThatFile.FullName.Length > 260)
                {
                    this.Bytes = File.ReadAllBytes(ThatFile.FullName);
                }
            }
            else if (innerInfo is byte[])
            {
                Bytes = innerInfo as byte[];
            }
        }
        public FileInfo ThatFile { get; }
        public byte[] Bytes { get; }

        internal string CreateTmpFile()
        {
            string tmpFile = string.Empty;

            // Returns an empty string, not null, when there are no bytes or the write fails.
            // Callers test the result with File.Exists and own deleting any file returned.
            if (this.Bytes == null)
            {
                return tmpFile;
            }

            try
            {
                //Создает уникальный временный файл
                string newTmpFile = Path.GetTempFileName();

                //Запись байтов
                File.WriteAllBytes(newTmpFile, this.Bytes);

                return newTmpFile;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }

            return tmpFile;
        }
    }
}

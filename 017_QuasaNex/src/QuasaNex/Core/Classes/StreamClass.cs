/*
 * Runs the caller's write action on a StreamWriter over a memory stream and returns the bytes,
 * including any preamble the encoding writes. Disposing the writer flushes it before ToArray.
 */
using System;
using System.IO;
using System.Text;

namespace QuasaNex.Core.Classes
{
    public class StreamClass
    {
        public static byte[] GetBytesFromTextWriter(Action<TextWriter> writeAction, Encoding encoding)
        {
            using var memoryStream = new MemoryStream();

            using (var writer = new StreamWriter(memoryStream, encoding))
            {
                writeAction.Invoke(writer);
                writer.Flush();
            }

            return memoryStream.ToArray();
        }
    }
}

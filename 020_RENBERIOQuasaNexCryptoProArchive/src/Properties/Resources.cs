using System.Drawing;

namespace RENBERIO.QuasaNex.CryptoProArchive.Properties
{
    /// <summary>
    /// Картинки кнопок мастера (пустые 16x16)
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap Next_16x16 => new Bitmap(16, 16);
        internal static Bitmap Prev_16x16 => new Bitmap(16, 16);
    }
}

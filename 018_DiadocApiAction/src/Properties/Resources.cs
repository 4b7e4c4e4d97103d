using System.Drawing;

namespace DiadocApiAction.Properties
{
    /// <summary>
    /// Images of the sign-in buttons (empty 32x32).
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap secure_32 => new Bitmap(32, 32);
        internal static Bitmap certificate_32 => new Bitmap(32, 32);
    }
}

/*
 * Bit flags for a folder's special kind. Quarter and Month can be combined, and None is 0.
 */
using System;

namespace QuasaNex.Domain.Items.ObjectFolders
{
    /// <summary>
    /// Специализация папки
    /// </summary>
    [Flags]
    public enum SpecialProps
    {
        None = 0,
        Quarter = 1,
        Month = 2,
    }
}

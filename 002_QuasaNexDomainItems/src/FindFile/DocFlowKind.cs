/*
 * Bit flags of document flow kinds that can be combined. All is 0, so HasFlag(All) is always true
 * and it sets no kind bit.
 */
using System;

namespace QuasaNex.Domain.Items.FindFile
{
    /// <summary>
    /// Вид положения
    /// </summary>
    [Flags]
    public enum DocFlowKind
    {
        All = 0,
        Dossier = 1,
        Diadoc = 2,
        Fns = 4,
        Sbis = 8
    }
}

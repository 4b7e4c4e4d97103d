/*
 * Swallows one window message (0x0203) by setting a zero result; every other message goes to the
 * base TreeView unchanged.
 */
using System;
using System.Windows.Forms;

namespace QuasaNex.Forms.Sbis
{
    internal class CustomTreeViewControl : TreeView
    {
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 0x0203)
            {
                m.Result = IntPtr.Zero;
            }
            else
            {
                base.WndProc(ref m);
            }
        }
    }
}

/*
 * Lets tab pages appear transparent by moving each page's controls onto a transparent panel on the
 * parent, placed below the tab headers. The control is then shrunk to header height.
 * MakeTransparent needs tabs and a parent. After it runs, selection changes show only the matching
 * panel, and disposal releases the panels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

public class TransparentTabControl : TabControl
{
    private List<Panel> pages = new List<Panel>();
    public void MakeTransparent()
    {
        if (this.TabCount == 0)
            throw new InvalidOperationException();
        // The first tab's bottom edge gives the header height.
        int headerHeight = this.GetTabRect(0).Bottom;

        for (int i = 0; i < this.TabCount; i++)
        {
            Panel panel = new Panel
            {
                Left = this.Left,
                Top = this.Top + headerHeight,
                Width = this.Width,
                Height = this.Height - headerHeight,
                BackColor = Color.Transparent,
                Visible = (i == this.SelectedIndex)
            };

            // Loops backwards because changing a control's parent removes it from this collection.
            for (int j = this.TabPages[i].Controls.Count - 1; j >= 0; j--)
                this.TabPages[i].Controls[j].Parent = panel;

            pages.Add(panel);
            this.Parent.Controls.Add(panel);
        }

        this.Height = headerHeight;
    }

    protected override void OnSelectedIndexChanged(EventArgs e)
    {
        base.OnSelectedIndexChanged(e);

        for (int i = 0; i < pages.Count; i++)
            pages[i].Visible = (i == this.SelectedIndex);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            foreach (Panel page in pages)
                page.Dispose();

        base.Dispose(disposing);
    }
}

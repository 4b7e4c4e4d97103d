/*
 * Accepts files dragged onto the form, typically mail attachments, and writes them into the user's
 * temp directory. DragEnter offers Copy only for a plain file list or a FileGroupDescriptor entry,
 * so other drags are refused. DragDrop wraps the drag data in OutlookDataObject, reads the name
 * list and the matching content streams, writes each pair by index and reports each saved path or
 * any error in a message box.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using QuasaNex.Core.AlteredControl;
using QuasaNex.Core.Classes;

namespace QuasaNex.Forms.DossierForms.Upload
{
    public class DrugOutlook : Form
    {
        private IContainer components;
        private TopPanel topPanel1;

        public DrugOutlook()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returning None for other formats makes the form refuse the drop, so
        /// FormDrugOutlook_DragDrop is not raised for them.
        /// </summary>
        private void FormDrugOutlook_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else if (e.Data.GetDataPresent("FileGroupDescriptor"))
                e.Effect = DragDropEffects.Copy;
            else e.Effect = DragDropEffects.None;
        }

        private void FormDrugOutlook_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                OutlookDataObject dataObject = new OutlookDataObject(e.Data);
                var filenames = (string[])dataObject.GetData("FileGroupDescriptor");
                var filestreams = (MemoryStream[])dataObject.GetData("FileContents");
                var tempDir = Path.GetFullPath(Path.GetTempPath());

                // Names and streams are paired by position, so the i-th name is written with the
                // i-th stream.
                for (var fileIdx = 0; fileIdx < filenames.Length; fileIdx++)
                {
                    // GetTempPath ends with a separator, so C:\Temp\ plus a.msg gives
                    // C:\Temp\a.msg. GetFullPath resolves .. segments first, so a name that climbs
                    // out of the temp directory fails the prefix test and is skipped. An empty
                    // name resolves to the directory itself, matches its length and is skipped
                    // too.
                    var fullPath = Path.GetFullPath(tempDir + filenames[fileIdx]);
                    if (!fullPath.StartsWith(tempDir, StringComparison.OrdinalIgnoreCase) ||
                        fullPath.Length == tempDir.Length)
                        continue;

                    var filestream = filestreams[fileIdx];

                    // File.Create overwrites an existing file of the same name.
                    var outputStream = File.Create(fullPath);
                    filestream.WriteTo(outputStream);
                    outputStream.Close();

                    MessageBox.Show("Output to " + fullPath);
                }
            }
            catch (Exception error)
            {
                // Any exception ends the loop, so files after the failing one are not written.
                MessageBox.Show("Error : " + error);
            }
        }

        private void GcImages_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                var array = (string[])e.Data.GetData(DataFormats.FileDrop);
            }
            else if (e.Data.GetDataPresent("FileGroupDescriptor"))
            {
                var data = new OutlookDataObject(e.Data);
                var array = (string[])data.GetData("FileGroupDescriptor");
            }
        }


        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            topPanel1 = new QuasaNex.Core.AlteredControl.TopPanel();
            this.SuspendLayout();
            // 
            // topPanel1
            // 
            this.topPanel1.BackColor = System.Drawing.Color.FloralWhite;
            this.topPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel1.Location = new System.Drawing.Point(0, 0);
            this.topPanel1.Name = "topPanel1";
            this.topPanel1.Size = new System.Drawing.Size(800, 100);
            this.topPanel1.TabIndex = 0;
            // 
            // DrugOutlook
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.topPanel1);
            this.Name = "DrugOutlook";
            this.Text = "Загрузка почтовых сообщений из Outlook";
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.FormDrugOutlook_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.FormDrugOutlook_DragEnter);
            this.ResumeLayout(false);

        }

        #endregion
    }
}

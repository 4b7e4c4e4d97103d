/*
 * Shows stored Diadoc flows in a read-only grid fed through a binding source, and lets the user
 * import, export or delete the selected flows. LoadData replaces the binding source's list with a
 * fresh one from DiadocFlowFactory; it runs on construction and after each import or delete. Each
 * new list raises DataSourceChanged, which rewrites the document count in the status bar. The
 * button handlers map a selected grid row to its DiadocView by row index in the binding source, so
 * they rely on the grid showing rows in list order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using RalleRo.Data.Factories.FactFlows;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items;
using QuasaNex.Domain.Items.Diadoc;
using QuasaNex.Forms.DiadocForms;

namespace QuasaNex.DiadocForms
{
    /// <summary>
    /// Форма список документов системы Диадок
    /// </summary>
    public partial class DiadocDocument : Form
    {
        /// <summary>
        /// Конструктор формы
        /// </summary>
        public DiadocDocument()
        {
            InitializeComponent();
            // LoadData must follow InitializeComponent, which creates bindingSourceDiadoc and
            // wires its DataSourceChanged handler, so the count label is filled on first display.
            LoadData();
        }

        /// <summary>
        /// Обработчик кнопки Загрузить
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonLoad_Click(object sender, EventArgs e)
        {
            DiadocLoad diadocLoad = new DiadocLoad();
            diadocLoad.ShowDialog(this);
            // Reloads once the modal import dialog closes, whatever its result, so newly stored
            // flows appear.
            LoadData();
        }

        /// <summary>
        /// Загрузка данных
        /// </summary>
        private void LoadData()
        {
            bindingSourceDiadoc.DataSource = new DiadocFlowFactory().GetDiadocFlowList(0);
        }

        /// <summary>
        /// Переход на строку
        /// </summary>
        /// <param name="row">Id документа системы Диадок</param>
        public void FocusRow(int row)
        {
            // The cast holds only while the data source is the list set by LoadData; FindIndex
            // gives -1 when no flow has that FlowId.
            bindingSourceDiadoc.Position = ((List<DiadocView>)bindingSourceDiadoc.DataSource).FindIndex(f => f.FlowId == row);
        }

        /// <summary>
        /// Обработчик кнопки Удалить
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            // With an empty list there is nothing to delete, so no prompt is shown.
            if (bindingSourceDiadoc.Count == 0)
            {
                return;
            }
            var rows = dataGridViewDiadoc.SelectedRows;
            // One selected row gives the singular wording; two or more give the plural.
            string tit1 = rows.Count > 1 ? "документы" : "документ";
            string tit2 = rows.Count > 1 ? "документов" : "документа";
            // Button2 (No) is the default, so pressing Enter cancels the deletion.
            if (MessageBox.Show($"Удалить {tit1} из системы хранения?", $"Удаление {tit2}", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                foreach (DataGridViewRow row in rows)
                {
                    DiadocView item = (DiadocView)bindingSourceDiadoc[row.Index];
                    new DiadocFlowFactory().RemoveDiadocFlow(item.FlowId);
                }
                // Reloading only after the loop keeps the row indexes used above matching the list
                // they were read from.
                LoadData();
            }
        }

        /// <summary>
        /// Обработчик кнопки экспорт документов
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonUpload_Click(object sender, EventArgs e)
        {
            if (bindingSourceDiadoc.Count == 0)
            {
                return;
            }

            FolderBrowserDialog folderDialog = new FolderBrowserDialog();
            folderDialog.Description = "Выбрать папку для выгрузки";
            if (folderDialog.ShowDialog() == DialogResult.OK)
            {
                // Only selected rows are exported; with none selected the loop does nothing, but
                // the completion prompt still appears.
                var upload = new QuasaNex.Upload.UploadFiles(folderDialog.SelectedPath, RalleRo.Data.Factories.FactMedia.MediaFilter.None, false, false, false);
                foreach (DataGridViewRow row in dataGridViewDiadoc.SelectedRows)
                {
                    DiadocView item = (DiadocView)bindingSourceDiadoc[row.Index];
                    upload.UploadDocument(item.FlowId, item.Title, null, false);
                }
                if (MessageBoxEx.Show(this, "Выгрузка завершена. Перейти к папке с выгруженными файлами?", "Баланс-2: Архив ЭДО", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // With /select, Explorer opens the parent folder with the chosen folder
                    // highlighted.
                    System.Diagnostics.Process.Start("explorer.exe", "/select, \"" + folderDialog.SelectedPath + "\"");
                }
            }
        }

        private void dataGridViewDiadoc_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        /// <summary>
        /// Обработчик двойного нажатия на строке
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridViewDiadoc_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex -1 means the column header was double-clicked, which has no document behind
            // it.
            if (bindingSourceDiadoc.Count == 0 || e.RowIndex == -1)
            {
                return;
            }
            // Full-row selection makes the clicked row current, so Current is the double-clicked
            // flow.
            var item = (DiadocView)bindingSourceDiadoc.Current;
            DiadocDocForm diadocDocForm = new DiadocDocForm(item.FlowId, false);
            diadocDocForm.ShowDialog();
        }

        /// <summary>
        /// При изменении источника данных изменяется количество строк документов в форме
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bindingSourceDiadoc_DataSourceChanged(object sender, System.EventArgs e)
        {
            var bindingSource = sender as BindingSource;
            // Count is the number of rows in the newly assigned list.
            toolStripStatusLabelCount.Text = $"Документов: {bindingSource.Count}";
        }
    }
}

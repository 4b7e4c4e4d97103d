// The main window's "Получение документа из Диадок по ссылке" and the collation form's
// loading of a selected document. A Diadoc document link
// (https://diadoc.kontur.ru/<box>/Document/Show?letterId=<message>&documentId=<entity>) is loaded into the archive,
// or updated there, through DiadocDocument as the download forms do.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using DiadocApiAction.ApiCommand;
using RalleRo.Data.Factories.FactFlows;
using QuasaNex.Domain.Items.Subject;
using QuasaNex.Download.Diadoc;

namespace QuasaNex.Forms.DiadocDownloadForms
{
    public class DiadocDownloadSingleDoc : Form
    {
        private readonly TextBox textBoxUrl = new TextBox { Left = 10, Top = 30, Width = 560 };
        private readonly Label labelResult = new Label { Left = 10, Top = 60, Width = 560, Height = 40 };

        public DiadocDownloadSingleDoc()
        {
            Text = "Получение документа из Диадок по ссылке";
            ClientSize = new System.Drawing.Size(580, 140);
            StartPosition = FormStartPosition.CenterParent;
            var load = new Button { Text = "Получить", Left = 410, Top = 105, Width = 80 };
            var close = new Button { Text = "Закрыть", Left = 495, Top = 105, Width = 75, DialogResult = DialogResult.Cancel };
            load.Click += (s, e) => labelResult.Text = LoadDiadocDocument(textBoxUrl.Text.Trim());
            Controls.AddRange(new Control[] { new Label { Text = "Ссылка на документ Диадок", Left = 10, Top = 10, Width = 560 }, textBoxUrl, labelResult, load, close });
            AcceptButton = load;
            CancelButton = close;
        }

        /// <summary>
        /// Загрузка (обновление) документа по ссылке Диадок; возвращает текст результата
        /// </summary>
        public static string LoadDiadocDocument(string url)
        {
            var m = Regex.Match(url ?? "", @"diadoc\.kontur\.ru/([^/?#]+)/Document/Show\?.*\bletterId=([^&#]+).*\bdocumentId=([^&#]+)", RegexOptions.IgnoreCase);
            if (!m.Success) return "Ссылка не является ссылкой на документ Диадок";
            var box = new DiadocBoxes { BoxId = m.Groups[1].Value, BoxIdGuid = m.Groups[1].Value };
            var document = new DocumentCommand().GetDocument(box.BoxId, m.Groups[2].Value, m.Groups[3].Value);
            if (document == null) return "Документ не найден в Диадок";
            var diadocOrg = new DiadocOrganization();
            if (diadocOrg.GetSubjectDiadoc(box.BoxId) == 0)
            {
                // Своя организация ящика заносится в справочник, как при открытии формы загрузки
                var org = new OrganizationCommand().GetMyOrganizations()?.Organizations.FirstOrDefault(f => f.Boxes.Any(b => b.BoxId == box.BoxId));
                if (org != null) diadocOrg.SaveOrganization(diadocOrg.GetSubjectRow(org, true));
            }
            var srv = new DiadocDocument(new DiadocDownloadStatistic());
            if (srv.ExistsDocument(document.EntityId, document.CounteragentBoxId, document.MessageId).Item1 != DiadocDocumentPresence.None)
            {
                srv.UpdateOneDocument(document, box);
                return $"Документ {document.Title} обновлен в хранилище";
            }
            var row = srv.PrepareDocument(document, box);
            if (row == null) return $"Документ {document.Title} не подготовлен к загрузке";
            var res = srv.RunLoad(true, new DiadocFlowFactory(), row, CancellationToken.None);
            return res.result > 0 ? $"Документ {document.Title} загружен в хранилище" : $"Документ {document.Title} не загружен";
        }
    }
}

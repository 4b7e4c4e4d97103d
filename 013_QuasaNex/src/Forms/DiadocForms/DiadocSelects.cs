// The two drop-down pickers of the Diadoc document card (DiadocDocForm):
// the Diadoc document type (the service's types) and the Diadoc department of the organization
// (the departments stored with it). Each raises ItemsHasBeenSelected with OK and the chosen item, or Cancel.
using System;
using System.Linq;
using System.Windows.Forms;
using DiadocApiAction;
using DiadocApiAction.ApiCommand;
using RalleRo.Data.Factories.Subject;

namespace QuasaNex.Forms.DiadocForms
{
    /// <summary>Список с кнопками "Выбрать" и "Отмена"</summary>
    public abstract class DiadocListSelect : UserControl
    {
        protected readonly ListBox List = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Value" };

        protected DiadocListSelect()
        {
            Width = 300; Height = 200; BorderStyle = BorderStyle.FixedSingle;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 30, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Text = "Отмена" };
            var ok = new Button { Text = "Выбрать" };
            cancel.Click += (s, e) => Select(DialogResult.Cancel);
            ok.Click += (s, e) => Select(DialogResult.OK);
            List.DoubleClick += (s, e) => Select(DialogResult.OK);
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(List);
            Controls.Add(buttons);
        }

        private void Select(DialogResult result)
        {
            if (result == DialogResult.OK && List.SelectedItem == null) return;
            var item = List.SelectedItem is Tuple<string, string> t ? t : Tuple.Create<string, string>(null, null);
            Raise(result, (item.Item1, item.Item2));
        }

        protected abstract void Raise(DialogResult result, (string, string) item);
    }

    /// <summary>Выбор типа документа Диадок (Title, Name)</summary>
    public class DiadocDocTypeSelect : DiadocListSelect
    {
        public event EventHandler<DiadocSelectedItemEventArgs> ItemsHasBeenSelected;

        public DiadocDocTypeSelect()
        {
            List.DisplayMember = "Item1";
            var boxId = new OrganizationCommand().GetMyOrganizations()?.Organizations.FirstOrDefault()?.Boxes.FirstOrDefault()?.BoxId;
            if (boxId != null)
                new ServiceCommand().GetDocumentsType(boxId)?.ForEach(t => List.Items.Add(Tuple.Create(t.Title, t.Name)));
        }

        protected override void Raise(DialogResult result, (string, string) item) =>
            ItemsHasBeenSelected?.Invoke(this, new DiadocSelectedItemEventArgs { Result = result, ShortTypeData = item });
    }

    /// <summary>Выбор подразделения Диадок организации (Id, Name)</summary>
    public class DiadocDepartmentSelect : DiadocListSelect
    {
        public event EventHandler<DiadocDepartSelectedItemEventArgs> ItemsHasBeenSelected;

        public DiadocDepartmentSelect(int organizationId)
        {
            List.DisplayMember = "Item2";
            new SubjectDiadocFactory().GetDiadocSubject(organizationId)?.Departments.ForEach(d => List.Items.Add(Tuple.Create(d.DepartmentId, d.Name)));
        }

        protected override void Raise(DialogResult result, (string, string) item) =>
            ItemsHasBeenSelected?.Invoke(this, new DiadocDepartSelectedItemEventArgs { Result = result, ShortTypeData = item });
    }
}

/*
 * Shows a portfolio of documents (SchemeOne) as a tree and lets the user rearrange it before
 * saving it back as XML. Folders are nodes with a null Tag, and documents are nodes whose Tag is a
 * DocumentToScheme. The user edits the tree by drag-and-drop, by context menus on folders and
 * documents, and by pasting document ids from the clipboard, and each change sets IsEdited so that
 * closing the window is blocked until Save or Cancel. Init works out from the database whether the
 * documents already sit in a removal act; if so, SchemeObj.SetShemeState becomes KeepsAnnihilAct
 * and every context-menu item is disabled. Creating or viewing an act reruns Init so the tree and
 * that state are rebuilt. Grouping reads document ids from the Scheme XML string, not from the
 * live tree.
 */
using RalleRo.Data.Factories.FactArchive;
using RalleRo.Data.Factories.FactAssociationDocFlow;
using RalleRo.Data.Factories.FactFlows;
using RalleRo.Data.Factories.FactSchemes;
using QuasaNex.Core.Classes;
using QuasaNex.DossierForms;
using QuasaNex.Domain.Items.ArchiveData;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.Scheme;
using QuasaNex.Domain.Items.Security.Logger;
using QuasaNex.Forms.ArchiveForm;
using QuasaNex.Forms.DiadocForms;
using QuasaNex.Forms.NavTree;
using QuasaNex.Forms.Sbis;
using QuasaNex.Scheme;
using QuasaNex.UserActivity.Logger;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using NLog;

namespace QuasaNex.Forms.SchemeForms
{
    public partial class SchemeViewForm : Form
    {
        internal readonly Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Starts as obj.XmlScheme and is replaced by buttonSave_Click and after an act is created,
        /// or set to string.Empty when checkBoxClear is checked; ExamineDocAssoc and
        /// ToolStripMenuItemLink_Click read document ids from this string, so tree edits not yet
        /// saved do not affect grouping.
        /// </summary>
        public string Scheme { get; private set; }
        public SchemeOne SchemeObj { get; }
        /// <summary>
        /// Captured by Init from the tree's descendants, and used after an act is created to find
        /// the node whose FullPath matches the old selection.
        /// </summary>
        private IEnumerable<TreeNode> AllNodes { get; set; }
        /// <summary>
        /// Set by every change to the tree and cleared by Save and Cancel; while it is true,
        /// SchemeViewForm_FormClosing refuses a close started by the user.
        /// </summary>
        private bool IsEdited { get; set; }

        public SchemeViewForm(SchemeOne obj)
        {
            // The designer controls must exist before Init, because Init fills treeViewExtra and
            // changes the menu items and the label.
            InitializeComponent();
            SchemeObj = obj;
            Scheme = obj.XmlScheme;
            Init();
        }

        private void Init()
        {
            // The tree is built from SchemeObj, not from the Scheme string, so a rerun of Init
            // shows whatever SchemeObj holds at that moment.
            SchemeTree.BuldTreeView(treeViewExtra, SchemeObj);
            AllNodes = treeViewExtra.Nodes.Descendants();

            // Each tagged node is a document whose string Id is parsed with long.Parse, so a
            // non-numeric Id throws here; folder nodes (null Tag) are skipped.
            var sched = AllNodes.Where(w => w.Tag != null).Select(s => long.Parse(((DocumentToScheme) s.Tag).Id)).ToArray();
            var annt = new ArchiveAnnihilActFactory().FetchAnnihilActIds(sched);

            // The portfolio counts as KeepsAnnihilAct as soon as one of its documents is found in
            // any act; for example, ids {5, 9} with an act found for 9 give KeepsAnnihilAct.
            SchemeObj.SetShemeState = annt.Count() > 0 ? SetShemeStateEnum.KeepsAnnihilAct : SetShemeStateEnum.Normal;
            if (SchemeObj.SetShemeState == SetShemeStateEnum.KeepsAnnihilAct)
            {
                // A key document already marked deleted moves the state back to Normal; in that
                // branch the visibility of the act menu items is left as it was.
                var anyDeleteDoc = AllNodes.Any(a => a.Tag != null && ((DocumentToScheme)a.Tag).KeyDocument && ((DocumentToScheme)a.Tag).IsDocumentDeleted);

                if (anyDeleteDoc == true)
                {
                    SchemeObj.SetShemeState = SetShemeStateEnum.Normal;
                }
                else
                {
                    Text = Text + " (содержимое портфеля включено в Акт удаления документов)";
                    tsmiActRemoving.Visible = false;
                    tsmiActViewing.Visible = true;
                }
            }
            else
            {
                tsmiActRemoving.Visible = true;
                tsmiActViewing.Visible = false;
            }

            // The label shows how far the saved documents match the group stored for this scheme.
            tslAssoc.Text = ExamineDocAssoc();
        }

        private void treeViewExtra_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Only a left-button drag starts a move; the dragged TreeNode itself is the drag data
            // that treeViewExtra_DragDrop reads back by type.
            if (e.Button == MouseButtons.Left)
            {
                DoDragDrop(e.Item, DragDropEffects.Move);
            }
        }

        private void treeViewExtra_DragDrop(object sender, DragEventArgs e)
        {
            // Drop coordinates arrive in screen space and are turned into tree coordinates before
            // the node under the cursor is looked up.
            var destinationPoint = treeViewExtra.PointToClient(new Point(e.X, e.Y));
            var targetNode = treeViewExtra.GetNodeAt(destinationPoint);
            var draggedNode = (TreeNode)e.Data.GetData(typeof(TreeNode));
            // A drop is taken only onto a folder (Tag null) that is neither the dragged node nor
            // one of its descendants; for example, dropping Узел1 onto its child Узел3 is refused,
            // because ContainsNode finds Узел1 above Узел3.
            if (targetNode != null && !draggedNode.Equals(targetNode) && !ContainsNode(draggedNode, targetNode) && targetNode.Tag == null)
            {
                if (e.Effect == DragDropEffects.Move)
                {
                    draggedNode.Remove();
                    targetNode.Nodes.Add(draggedNode);
                }
                // The dragged node now has a new parent, so SchemeTree.RenameTreeNodeName is
                // called on it.
                SchemeTree.RenameTreeNodeName(draggedNode);

                targetNode.Expand();

                IsEdited = true;
            }
        }

        private void treeViewExtra_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts whatever the source allows; for drags started in treeViewExtra_ItemDrag this
            // is Move, which treeViewExtra_DragDrop needs before it moves the node.
            e.Effect = e.AllowedEffect;
        }

        private void treeViewExtra_DragOver(object sender, DragEventArgs e)
        {
            var destinationPoint = treeViewExtra.PointToClient(new Point(e.X, e.Y));
            // Selecting the node under the cursor highlights the drop target, so SelectedNode
            // keeps changing during a drag.
            treeViewExtra.SelectedNode = treeViewExtra.GetNodeAt(destinationPoint);
        }

        //Проверяем загружаемый узел - не является ли он родителем для нового родителя
        private bool ContainsNode(TreeNode draggedNode, TreeNode targetNode)
        {
            // Walks up from the target through its parents and returns true when the dragged node
            // is met; a root target, or one with no parent left, ends the walk with false.
            if (targetNode == null || targetNode.Parent == null)
                return false;

            if (targetNode.Parent.Equals(draggedNode))
            {
                return true;
            }
            return ContainsNode(draggedNode, targetNode.Parent);
        }

        //проверка на подобность имен нод
        private bool IsSameName(TreeNode draggedNode, TreeNode targetNode)
        {
            // Returns false as soon as a child of targetNode has the same Text as draggedNode, and
            // true otherwise, including when targetNode has no children.
            foreach (TreeNode item in targetNode.Nodes)
            {
                if (item.Text == draggedNode.Text)
                    return false;
            }
            return true;
        }

        private void button3_Click(object sender, EventArgs e)
        {

        }

        private void treeViewExtra_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Selecting the clicked node first matters because every context-menu handler acts on
            // treeViewExtra.SelectedNode.
            treeViewExtra.SelectedNode = e.Node;
            // если пкм
            if (e.Button == MouseButtons.Right)
            {
                // A new menu is built on each right click, so its items reflect the current node,
                // the clipboard and the scheme state.
                var contextMenuStrip = new ContextMenuStrip();

                // Folder nodes get folder actions; renaming and deleting are disabled on the root,
                // which has no parent.
                if (e.Node.Tag == null)
                {
                    var addNode = new ToolStripMenuItem("Создать новую папку");
                    addNode.Click += addNode_Click;
                    var editNode = new ToolStripMenuItem("Изменить наименование папки")
                    { Enabled = e.Node.Parent != null };
                    editNode.Click += editNode_Click;
                    var removeNode = new ToolStripMenuItem("Удалить папку")
                    { Enabled = e.Node.Parent != null };
                    removeNode.Click += removeNode_Click;

                    // The paste item is enabled only when the clipboard text parses as a list of
                    // ids separated by semicolons.
                    var menuItemAddFromClipboard = new ToolStripMenuItem("Добавить документы в папку из буфера обмена") { Enabled = HasDataInClipboad() };
                    menuItemAddFromClipboard.Click += MenuItemAddFromClipboard_Click;

                    contextMenuStrip.Items.AddRange(new ToolStripItem[]
                    {addNode, editNode, removeNode, new ToolStripSeparator(), menuItemAddFromClipboard });
                }
                else
                {
                    var fileNodeRemove = new ToolStripMenuItem("Удаление документа из портфеля");
                    fileNodeRemove.Click += fileNodeRemove_Click;
                    contextMenuStrip.Items.AddRange(new ToolStripItem[] { fileNodeRemove });
                }
                // In KeepsAnnihilAct state the menu still opens but every item is disabled, so the
                // structure is read-only until tsmiCanEdit_Click sets the state back to Normal.
                if (SchemeObj.SetShemeState == SetShemeStateEnum.KeepsAnnihilAct)
                {
                    foreach (var item in contextMenuStrip.Items)
                    {
                        ((ToolStripItem)item).Enabled = false;
                    }
                }
                // Cursor.Position is in screen coordinates, and Show with a control expects a
                // point relative to that control.
                var pointToShow = this.treeViewExtra.PointToClient(Cursor.Position);
                contextMenuStrip.Show(treeViewExtra, pointToShow);
            }
        }

        private bool HasDataInClipboad()
        {
            try
            {
                // Only parse success matters here: for example "12;34" parses to 12 and 34 and
                // gives true, while "12;x" throws in long.Parse and gives false.
                var ids = Clipboard.GetText()
                     .Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries)
                     .Aggregate(new List<long>(), (o, a) => { o.Add(long.Parse(a)); return o; });
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void MenuItemAddFromClipboard_Click(object sender, EventArgs e)
        {
            try
            {
                var ids = Clipboard.GetText()
                    .Split(new[] { ";" }, StringSplitOptions.RemoveEmptyEntries)
                    .Aggregate(new List<long>(), (o, a) => { o.Add(long.Parse(a)); return o; }).ToArray();

                // Every pasted document must belong to the organisation in SchemeObj.MasterId; a
                // single document from another organisation cancels the whole paste.
                var anyOtherOrg = new DocFlowFactory().GetDocumentBriefData(ids).Any(a => a.OrgId != SchemeObj.MasterId);
                if (anyOtherOrg)
                {
                    MessageBox.Show("Среди добавляемых в портфель документов есть принадлежащие другой организации.\nДобавление будет отменено.",
                        "Проверка документов", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The paste item exists only in the folder menu, so the selected node is the
                // folder that receives the documents.
                var rootNode = treeViewExtra.SelectedNode;
                treeViewExtra.BeginUpdate();
                SchemeTree.AppendFiles(ids, rootNode);
                treeViewExtra.EndUpdate();
                IsEdited = true;
                RefreshStatusBar();
            }
            catch (Exception ex)
            {
                // EndUpdate runs here as well, so an exception thrown between BeginUpdate and
                // EndUpdate does not leave the tree with redrawing suspended.
                treeViewExtra.EndUpdate();
                var msg = "Ошибка при добавлении документов из буфера обмена";
                Logger.Error(ex, msg);
                MessageBox.Show($@"{msg}" + "\n\n" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void MenuItemUpload_Click(object sender, EventArgs e)
        {
            var dialog = new FolderBrowserDialog { Description = "Выбрать папку для выгрузки" };
            if (dialog.ShowDialog() != DialogResult.OK) return;

            var path = dialog.SelectedPath;
            var rootNode = treeViewExtra.SelectedNode;
        }

        private void fileNodeRemove_Click(object sender, EventArgs e)
        {
            var node = treeViewExtra.SelectedNode;
            // Only a node that has no children and a parent is removed; in any other case nothing
            // happens and no message is shown.
            if (node.GetNodeCount(true) == 0 && node.Parent != null)
            {
                if (MessageBox.Show($@"Вы уверены, что хотите удалить из портфеля документ ""{node.Text}""?", @"Удаление документа из портфеля",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                    DialogResult.Yes)
                {
                    // The parent is selected before removal so that the selection does not stay on
                    // a node that is gone.
                    treeViewExtra.SelectedNode = node.Parent;

                    treeViewExtra.Nodes.Remove(node);
                    treeViewExtra.Refresh();
                    IsEdited = true;
                    RefreshStatusBar();
                }
            }
        }

        private void addNode_Click(object sender, EventArgs e)
        {
            var node = treeViewExtra.SelectedNode;

            // The new node starts with its parent's Name plus a default folder name, and the user
            // edits it in SchemeNodesEdit before it is added.
            var nodeName = new TreeNode { Text = @"Новая папка", Name = $@"{node.Name}\Новая папка" };

            var editForm = new SchemeNodesEdit(nodeName);
            if (editForm.ShowDialog() == DialogResult.OK)
            {
                // The node is added only if the dialog returns OK, and RenameTreeNodeName is
                // called on it after it is added.
                node.Nodes.Add(nodeName);
                SchemeTree.RenameTreeNodeName(nodeName);
                treeViewExtra.SelectedNode = nodeName;
                treeViewExtra.Refresh();
                IsEdited = true;
                RefreshStatusBar();

            }
        }

        private void removeNode_Click(object sender, EventArgs e)
        {
            var node = treeViewExtra.SelectedNode;
            // Only an empty folder other than the root can be removed; a folder with any child is
            // silently left in place.
            if (node.GetNodeCount(true) == 0 && node.Parent != null)
            {
                if (MessageBox.Show($@"Вы уверены, что хотите удалить из портфеля папку ""{node.Text}""?", @"Удаление папки из портфеля",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                    DialogResult.Yes)
                {
                    treeViewExtra.SelectedNode = node.Parent;
                    treeViewExtra.Nodes.Remove(node);
                    treeViewExtra.Refresh();
                    IsEdited = true;
                    RefreshStatusBar();
                }
            }
        }

        private void editNode_Click(object sender, EventArgs e)
        {
            var nodeEditForm = new SchemeNodesEdit(treeViewExtra.SelectedNode);
            if (nodeEditForm.ShowDialog() == DialogResult.OK)
            {
                // After the dialog edits the selected node, SchemeTree.RenameTreeNodeName is
                // called on it.
                SchemeTree.RenameTreeNodeName(treeViewExtra.SelectedNode);
                treeViewExtra.Refresh();
                IsEdited = true;
                RefreshStatusBar();
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // The tree is turned back into XML, and IsEdited is cleared before DialogResult is set
            // so that SchemeViewForm_FormClosing lets the form close.
            Scheme = SchemeTree.BuildXmlFromTree(treeViewExtra);
            IsEdited = false;

            // When the box is checked the XML just built is thrown away and an empty portfolio is
            // returned instead.
            if (checkBoxClear.Checked)
                Scheme = string.Empty;

            // Setting DialogResult closes the form and returns OK to the caller, which reads
            // Scheme.
            DialogResult = DialogResult.OK;
        }

        private void treeViewExtra_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Only document nodes open a viewer; the flow type of the id chooses which form is
                // shown modally.
                if (e.Node.Tag != null) // если в узле содержится код документа
                {
                    var flowId = Convert.ToInt64(((DocumentToScheme)e.Node.Tag).Id);
                    var flowType = DocFlowFactory.GetFlowTypeById(flowId); // получение типа документа 
                    if (flowType == FlowType.Diadoc) // Диадок
                    {
                        var form = new DiadocDocForm(flowId, false);
                        form.ShowDialog();
                    }
                    else if (flowType == FlowType.Scan) // Досье
                    {
                        var form = new DossierDocForm(flowId, false);
                        form.ShowDialog();
                    }
                    else if (flowType == FlowType.Sbis) // Сбис
                    {
                        var form = new SbisDocForm(flowId);
                        form.ShowDialog();
                    }
                    else if (flowType == FlowType.Kias) // КИАС
                    {
                        var form = new KiasDocForm(flowId, false);
                        form.ShowDialog();
                    }
                    else if (flowType == FlowType.ArchiveFlow) // Акт удаления документов
                    {
                        var fact = new ArchiveAnnihilActFactory();
                        // For a removal-act flow, the act id is looked up first, and the act is
                        // then opened as annulled or kept according to its IsCancel flag.
                        var annDocId = fact.GetArchiveFlowId(flowId); //Id акта удаления
                        var annDog = fact.GetAnnihilAct(annDocId.Value);
                        new AnnihilActForm(annDog.IsCancel ? AnnihilActFormMode.Annulated : AnnihilActFormMode.Kept, annDog).ShowDialog();
                    }

                    // обновили данные об названи узла
                    var data = new DocFlowFactory().GetDocumentBriefData(new[] { flowId }).FirstOrDefault();
                    // After any viewer closes, the document's current name is read again, and the
                    // node text and its DocumentToScheme are updated with it.
                    if (data.DocName != null)
                    {
                        // This lookup returns e.Node itself, which is the node that gets the new
                        // name.
                        var docNode = treeViewExtra.Nodes.Descendants().FirstOrDefault(f => f == e.Node);
                        docNode.Text = data.DocName;
                        ((DocumentToScheme)e.Node.Tag).DocumentName = data.DocName;
                        treeViewExtra.Refresh();
                    }
                }
            }
            catch (Exception ex)
            {
                var msg = "Ошибка при открытии документа";
                Logger.Error(ex, msg);
                MessageBox.Show($@"{msg}" + "\n\n" + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void SchemeViewForm_Load(object sender, EventArgs e)
        {
            // The toolbar captions are split over two lines so they fit under their 32-pixel
            // images.
            tssbLinkDoc.Text = "Группировка" + Environment.NewLine +"документов";
            tssbActionDoc.Text = "Действия" + Environment.NewLine + "с документами";
            RefreshStatusBar();
        }

        private void RefreshStatusBar()
        {
            // Counts only tagged nodes, so folders are not included in the document total.
            var dc = NavTreeHelper.GetTotalTaggedNodesCount(treeViewExtra);
            lbTotalDocCount.Text = $@"Всего документов: {dc}";
        }

        private void tsmiActRemoving_Click(object sender, EventArgs e)
        {
            var nodes = treeViewExtra.Nodes.Descendants();
            // Any document already deleted from the database stops act creation, and the user is
            // asked to refresh the portfolio first.
            var anyDeleteDoc = nodes.Any(a => a.Tag != null && ((DocumentToScheme)a.Tag).IsDocumentDeleted);

            if (anyDeleteDoc == true)
            {
                MessageBox.Show("В портфеле есть ссылки на документы физически удаленные из базы данных.\nОбновите содержимое портфеля."
                            , "Создание Акта удаления", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            var dr = MessageBox.Show("Все документы портфеля будут включены в состав Акта удаления документов.\nПродолжить?",
                "Создание Акта удаления", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (dr != DialogResult.Yes)
                return;

            var ids = nodes
                .Where(w => w.Tag != null)
                .Select(s => long.Parse(((DocumentToScheme)s.Tag).Id))
                .ToArray();

            // Creation also stops when any of the ids is already part of another removal act.
            if (ArchiveAnnihilActFactory.IsAnnihilated(ids))
            {
                MessageBox.Show("Среди документов портфеля уже есть документы включенные в состав других актов удаления документов.",
                                "Создание Акта удаления", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The new act takes every document id in the tree together with the portfolio's
            // organisation.
            var row = new ArchiveAnnihilActRow { FlowDocIds = ids, OrgId = SchemeObj.MasterId };
            var form = new AnnihilActForm(AnnihilActFormMode.New, row);
            if (form.ShowDialog() == DialogResult.OK)
            {
                // From this point the portfolio is read-only, and its context menus open with
                // every item disabled.
                SchemeObj.SetShemeState = SetShemeStateEnum.KeepsAnnihilAct;

                var treeNode = treeViewExtra.Nodes[0];
                UserActionLogger.Obj.Write(UserActionType.MarkDocumentAsArchived,
                    $@"Составлен Акт удаления документов {row.FlowNumber} от {row.FlowDate}");

                MessageBox.Show("Сформирован акт удаления документов и документы отмечены \"как удаленные\".\n" +
                                "Содержимое портфеля будет доступно только для просмотра.", "Создание Акта удаления",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                // With Cancel disabled and IsEdited set to true further down, a close started by
                // the user is refused, so the new state can only leave the form through Save.
                buttonCancel.Enabled = false;
                // Scheme is rebuilt from the current tree before Init rebuilds the tree from
                // SchemeObj.
                Scheme = SchemeTree.BuildXmlFromTree(treeViewExtra);
                // The selected node's path is read and then looked up in the rebuilt tree to
                // restore the selection.
                var spath = treeViewExtra.SelectedNode?.FullPath;
                // Init runs the database check again, so the form title and the two act menu items
                // follow the new act.
                Init();
                treeViewExtra.SelectedNode = AllNodes.FirstOrDefault(n => n.FullPath == spath);

                IsEdited = true;
            }
        }

        private void toolStripDropDownButton1_Click(object sender, EventArgs e)
        {

        }

        private void tsmiCanEdit_Click(object sender, EventArgs e)
        {
            // Returns the state to Normal, so the next right click gives enabled menu items again,
            // even though an act exists.
            SchemeObj.SetShemeState = SetShemeStateEnum.Normal;
        }

        private void tsmiActViewing_Click(object sender, EventArgs e)
        {
            var nodes = treeViewExtra.Nodes.Descendants();

            var ids = nodes
               .Where(w => w.Tag != null)
               .Select(s => long.Parse(((DocumentToScheme)s.Tag).Id))
               .ToArray();

            // Finds every act that holds any of the portfolio's documents and passes their ids to
            // the view form as the rows to select.
            var annnIds = new ArchiveAnnihilActFactory().FetchAnnihilActIds(ids);

            new ArchiveForm.ViewAnnihilActForm { ForSelectGridRows = annnIds }.ShowDialog();
            // Init runs after the view closes because the acts may have changed there, which can
            // change the state and the menu items.
            Init();
        }

        private void ToolStripMenuItemLink_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Объединить все документы портфеля в группу связанных документов?",
                "Группа документов", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Ids come from the Scheme XML, so documents added since the form opened or since
                // the last act creation are not grouped.
                var helper = new SchemeXmlHelper(Scheme);
                var ids = helper.GetDocumentsIds();

                var fact = new AssociationDocFlowRelFactory();
                fact.SetAssociation(SchemeObj, ids);

                tslAssoc.Text = ExamineDocAssoc();
            }
        }

        private void ToolStripMenuItemUnLink_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Снять объедининение всех документов портфеля в группу связанных документов?",
                "Группа документов", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                var fact = new AssociationDocFlowRelFactory();
                // The group is removed by the scheme's Id alone, without a list of documents.
                fact.RemoveAssociation(SchemeObj.Id);
                tslAssoc.Text = ExamineDocAssoc();
            }
        }

        private string ExamineDocAssoc()
        {
            var helper = new SchemeXmlHelper(Scheme);
            var ids = helper.GetDocumentsIds();

            var factAssoc = new AssociationDocFlowRelFactory();
            // The stored group for this scheme is compared with the saved documents; any result
            // other than Equal, None or Less gives the "Не установлено" text.
            var res = factAssoc.CheckSetSchemeDocCount(SchemeObj.Id, ids);

            if (res == SetShemeEqualDoc.Equal)
                return "Документы влючены" + Environment.NewLine + "в группу";
            if (res == SetShemeEqualDoc.None)
                return "Документы не влючены" + Environment.NewLine + "в группу";
            if (res == SetShemeEqualDoc.Less)
                return "Не все документы" + Environment.NewLine + "включены в группу";
            return "Не установлено";
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Clearing the flag here lets the close started by this DialogResult.Cancel button go
            // through SchemeViewForm_FormClosing.
            IsEdited = false;
        }

        private void SchemeViewForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only closes whose CloseReason is UserClosing are blocked; other close reasons pass
            // even with unsaved changes.
            if (IsEdited && e.CloseReason == CloseReason.UserClosing)
            {
                MessageBox.Show(@"Имеются несохраненные изменения.", "Сохраните изменения", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
            }
        }
    }
}

/*
 * Builds a drag-and-drop editor that binds the program's document types to document types from the
 * Diadoc and SBIS systems. The constructor loads four lists from factories. Unbound external types
 * go into two right-hand trees, and each program type on the left gets its existing bindings under
 * per-system group nodes. Dragging a node onto a program type binds it, and dragging it back to a
 * right-hand tree unbinds it. Any drop sets a dirty flag, and saving rebuilds the binding list
 * from the left tree's three-level shape: program type, group, external type.
 */
using RalleRo.Data.Factories.DocumentTypes;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.DocumentType;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace QuasaNex.Forms.NsiForms.DocumentType
{
    /// <summary>
    /// Dialog form; returns DialogResult.OK after bindings are saved.
    /// </summary>
    public class DocumentTypeBind : Form
    {
        private IContainer components;

        private Panel panel2;

        private Button buttonCancel;

        private Button buttonApply;

        private Panel panel1;

        private TreeView treeViewHierarchy;

        private ImageList imageList1;

        private SplitContainer splitContainer1;

        private TreeView treeViewSbis;

        private TreeView treeViewDiadoc;

        private Label label1;

        /// <summary>
        /// Set by any completed drop in either direction; the closing handler asks to save only
        /// when it is true.
        /// </summary>
        private bool IsDroped { get; set; }

        /// <summary>
        /// External types with no binding record, filled once in BuildTree; drops move nodes
        /// between trees but never update these lists.
        /// </summary>
        private List<DiadocDocType> FreeDiadocTypes { get; set; } = new List<DiadocDocType>();

        private List<SbisDocType> FreeSbisTypes { get; set; } = new List<SbisDocType>();

        // Рабочие домашние элементы
        private const string linkDiadoc = "Связанные типы Диадок";

        /// <summary>
        /// Both link constants are used as node key and text, so drop handling and cleanup find
        /// group nodes by Name.
        /// </summary>
        private const string linkSbis = "Связанные типы СБИС (Saby Docs)";

        public DocumentTypeBind()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the right-hand builders write under the
            // root nodes created there as Nodes[0].
            BuildTree();
        }

        // Рабочие типы документов из внешних БД
        private List<GeneralDocType> GenTypes { get; set; }

        private List<DiadocDocType> DiadocTypes { get; set; }

        private List<SbisDocType> SbisTypes { get; set; }

        /// <summary>
        /// Binding records as loaded at startup; SaveAndExit builds new records from the tree
        /// instead of from this list.
        /// </summary>
        private List<DocumentTypesLynx> LynxTypes { get; set; }

        // Класс для хранения информации о типе документа
        private class TreeTag
        {
            /// <summary>
            /// For program-type nodes this is the GeneralDocType Id, for external nodes the Diadoc
            /// or SBIS Id; FlowType tells which.
            /// </summary>
            public int Id { get; set; }

            public FlowType FlowType { get; set; }
        }

        // ПОСТРОИТЕЛЬ ДЕРЕВЬЕВ
        private void BuildTree()
        {
            // Получим справочник типов документов
            GenTypes = new GeneralDocumentTypeFactory()
                .FetchGeneralDocTypeList()
                .OrderBy(o => o.Name)
                .ToList();

            // Получим все типы документов из Диадок
            DiadocTypes = new DiadocDocTypesFactory().GetDocTypes();

            // Получим все типы документов из СБИС
            SbisTypes = new SbisDbDocTypeFactory().GetDocTypes();

            // Получим связный список
            LynxTypes = new DocumentTypesLynxFactory().GetDocumentTypesLynxes();

            // A Diadoc type is free when no binding record has TypeStorage Diadoc and AnotherId
            // equal to its Id.
            FreeDiadocTypes.AddRange(DiadocTypes
                .Where(w => LynxTypes.FirstOrDefault(a => a.TypeStorage == FlowType.Diadoc && a.AnotherId == w.Id) == null)
                .ToList());

            BuildDiadocTree();

            // Отбор свободных типов СБИС
            FreeSbisTypes.AddRange(SbisTypes
                .Where(w => LynxTypes.FirstOrDefault(a => a.TypeStorage == FlowType.Sbis && a.AnotherId == w.Id) == null)
                .ToList());

            BuildSbisTree();

            // Built last because it looks up bound types in DiadocTypes and SbisTypes loaded
            // above.
            BuildGeneralTree();
        }

        private void BuildGeneralTree()
        {
            // Дерево всех типов
            treeViewHierarchy.Nodes.Add(new TreeNode("Типы документов в программе")
            {
                BackColor = Color.AliceBlue
            });
            // Program types become top-level siblings of the header node, so each one is at Level
            // 0, which drop and save logic rely on.
            GenTypes.ForEach(fe => treeViewHierarchy
                .Nodes.Add(new TreeNode(fe.Name)
                {
                    BackColor = Color.AliceBlue,
                    Tag = new TreeTag { Id = fe.Id },
                })
            );

            foreach (TreeNode node in treeViewHierarchy.Nodes)
            {
                // Skips the header node, the only top-level node without a tag.
                if (node.Tag == null)
                    continue;

                var typeLynx = LynxTypes.Where(w => w.GeneralId == ((TreeTag)node.Tag).Id).ToList();

                foreach (var item in typeLynx.Where(w => w.TypeStorage == FlowType.Diadoc))
                {

                    // The string indexer returns null when no child has that key, so the group
                    // node is created once per program type and reused.
                    TreeNode nodeLink = node.Nodes[linkDiadoc] ?? node.Nodes.Add(linkDiadoc, linkDiadoc);
                    // The group node is added before this lookup, so a record whose AnotherId
                    // matches no loaded Diadoc type leaves an empty group.
                    DiadocDocType diaType = DiadocTypes.FirstOrDefault(f => f.Id == item.AnotherId && item.TypeStorage == FlowType.Diadoc);
                    if (diaType != null)
                    {
                        // Titles shared by several Diadoc types get the Name appended, e.g. two
                        // types titled "Act" show as "Act (nameA)" and "Act (nameB)".
                        int cnt = DiadocTypes.Count(c => c.Title == diaType.Title);
                        nodeLink.Nodes.Add(new TreeNode(cnt > 1 ? diaType.Title + " (" + diaType.Name + ")" : diaType.Title)
                        {
                            Tag = new TreeTag { Id = diaType.Id, FlowType = FlowType.Diadoc }
                        });
                    }
                }

                foreach (var item in typeLynx.Where(w => w.TypeStorage == FlowType.Sbis))
                {
                    TreeNode nodeLink = node.Nodes[linkSbis] ?? node.Nodes.Add(linkSbis, linkSbis);
                    SbisDocType sbType = SbisTypes.FirstOrDefault(f => f.Id == item.AnotherId && item.TypeStorage == FlowType.Sbis);
                    if (sbType != null)
                    {
                        nodeLink.Nodes.Add(new TreeNode(sbType.TypeName)
                        {
                            Tag = new TreeTag { Id = sbType.Id, FlowType = FlowType.Sbis }
                        });
                    }
                }
            }

            // ExpandAll shows every group and bound type on open.
            treeViewHierarchy.ExpandAll();
        }

        /// <summary>
        /// Clears and refills only the children of the fixed root node, keeping the root itself.
        /// </summary>
        private void BuildDiadocTree()
        {
            // Чистим
            treeViewDiadoc.Nodes[0].Nodes.Clear();

            // Отбираем свободные типы Диадока
            foreach (DiadocDocType item in FreeDiadocTypes.OrderBy(o => o.Title))
            {
                // The duplicate count is over all Diadoc types, not only free ones, so labels
                // match those in the left tree.
                int cnt = DiadocTypes.Count(c => c.Title == item.Title);
                treeViewDiadoc.Nodes[0]
                    .Nodes
                    .Add(new TreeNode(cnt > 1 ? item.Title + " (" + item.Name + ")" : item.Title)
                    {
                        Name = item.Name,
                        Tag = new TreeTag { FlowType = FlowType.Diadoc, Id = item.Id }
                    });
            }

            treeViewDiadoc.ExpandAll();
        }

        private void BuildSbisTree()
        {
            // Чистим
            treeViewSbis.Nodes[0].Nodes.Clear();

            // Отбираем свободные типы СБИС
            foreach (SbisDocType item in FreeSbisTypes.OrderBy(o => o.TypeName))
            {
                // SBIS nodes take Alias as Name and TypeName as text; no duplicate disambiguation
                // is done here.
                treeViewSbis.Nodes[0]
                    .Nodes
                    .Add(new TreeNode(item.TypeName)
                    {
                        Name = item.Alias,
                        Tag = new TreeTag { FlowType = FlowType.Sbis, Id = item.Id }
                    });
            }

            treeViewSbis.ExpandAll();
        }

        private TreeNode dragNode { get; set; }

        /// <summary>
        /// Drag source for the left tree, so bound nodes can be moved to another program type or
        /// back to a right-hand tree.
        /// </summary>
        private void treeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                DoDragDrop(e.Item, DragDropEffects.Move);
            }
        }

        private void treeViewHierarchy_DragDrop(object sender, DragEventArgs e)
        {
            // Drag coordinates are in screen space and must be converted before hit-testing the
            // tree.
            Point targetPoint = treeViewHierarchy.PointToClient(new Point(e.X, e.Y));
            TreeNode targetNode = treeViewHierarchy.GetNodeAt(targetPoint);

            // Если не определил точку вставки - это фигня
            if (targetNode == null || (targetNode.Tag == null && targetNode.Level == 0))
                return;

            // The payload is the TreeNode object passed to DoDragDrop, so the node itself is
            // moved.
            TreeNode draggedNode = (TreeNode)e.Data.GetData(typeof(TreeNode));

            // Что передается - не знаю - фигня
            if (draggedNode.Tag == null)
                return;

            // Осуществим перетаскивание в зависимости от направления
            // Тип документов во внешней системе
            if (((TreeTag)draggedNode.Tag).FlowType == FlowType.NotSet)
                return;

            // Диадок
            if (((TreeTag)draggedNode.Tag).FlowType == FlowType.Diadoc)
            {
                // Если тип хозяина - Тип документов в программе и не содержит связного узла, то добавим его
                if (targetNode.Level == 0 && !targetNode.Nodes.ContainsKey(linkDiadoc))
                {
                    // Dropping onto a program type with no group yet creates the group and makes
                    // it the target; otherwise only the matching group node is accepted.
                    targetNode = targetNode.Nodes.Add(linkDiadoc, linkDiadoc);
                }
                else if (targetNode.Name != linkDiadoc)
                    return;
            }

            // СБИС
            else if (((TreeTag)draggedNode.Tag).FlowType == FlowType.Sbis)
            {
                // Если тип хозяина - Тип документов в программе и не содержит связного узла, то добавим его
                if (targetNode.Level == 0 && !targetNode.Nodes.ContainsKey(linkSbis))
                {
                    // Same rule for SBIS: an SBIS node can never land in a Diadoc group, since the
                    // group name must match.
                    targetNode = targetNode.Nodes.Add(linkSbis, linkSbis);
                }
                else if (targetNode.Name != linkSbis)
                    return;
            }

            if (!draggedNode.Equals(targetNode))
            {
                // DragEnter copied AllowedEffect, which is Move from DoDragDrop, so this branch
                // runs for accepted drags.
                if (e.Effect == DragDropEffects.Move)
                {
                    // The dragged node itself is looked up in both source trees and removed
                    // before it is moved; other nodes with the same Name stay.
                    treeViewDiadoc.Nodes
                        .Descendants()
                        .FirstOrDefault(f => f == draggedNode)
                        ?.Remove();

                    treeViewSbis.Nodes
                        .Descendants()
                        .FirstOrDefault(f => f == draggedNode)
                        ?.Remove();

                    // Detaches the node from whichever tree holds it, including a group under
                    // another program type.
                    draggedNode.Remove();
                    targetNode.Nodes.Add(draggedNode);
                }

                // Tidies group nodes that a move from the left tree may have emptied.
                ClearMidNode();
                targetNode?.Parent?.ExpandAll();

                IsDroped = true;
            }
        }

        /// <summary>
        /// Selects group nodes in the left tree with no children and passes each to Remove on the
        /// tree's top-level collection.
        /// </summary>
        private void ClearMidNode()
        {
            // Очистка от пустых связных узлов
            treeViewHierarchy.Nodes
                .Descendants()
                .Where(w => (w.Name == linkDiadoc || w.Name == linkSbis) && w.Nodes.Count == 0)
                .ToList()
                .ForEach(fe => treeViewHierarchy.Nodes.Remove(fe));
        }

        /// <summary>
        /// Shared DragEnter for all three trees; returning without setting Effect leaves the drop
        /// refused.
        /// </summary>
        private void treeViewAll_DragEnter(object sender, DragEventArgs e)
        {
            var treeView = sender as TreeView;

            // Если что то не так, то выходим
            if (treeView == null ||
                ((TreeNode)e.Data.GetData(typeof(TreeNode))).Tag == null)
                return;

            // Разрешаем работать только в родном окне
            if (treeView.Name == "treeViewDiadoc" &&
                ((TreeTag)((TreeNode)e.Data.GetData(typeof(TreeNode))).Tag).FlowType != FlowType.Diadoc)
            {
                // Each right-hand tree accepts only its own system's nodes, so a Diadoc type
                // cannot be unbound into the SBIS list.
                e.Effect = DragDropEffects.None;
                return;
            }

            if (treeView.Name == "treeViewSbis" &&
                ((TreeTag)((TreeNode)e.Data.GetData(typeof(TreeNode))).Tag).FlowType != FlowType.Sbis)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            // The left tree accepts any tagged node here; DragDrop does the finer checks.
            e.Effect = e.AllowedEffect;
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            SaveAndExit();
        }

        /// <summary>
        /// Each level-2 node in the left tree is one binding: its grandparent program type gives
        /// GeneralId, its own tag gives AnotherId and TypeStorage.
        /// </summary>
        private void SaveAndExit()
        {
            // Соберем связные элементы
            IEnumerable<TreeNode> treeNodes = treeViewHierarchy.Nodes.Descendants().Where(w => w.Level == 2);

            List<DocumentTypesLynx> timLynxes = new List<DocumentTypesLynx>();

            foreach (TreeNode node in treeNodes)
            {

                // Skips nodes whose grandparent has no TreeTag.
                TreeTag parTag = node.Parent?.Parent?.Tag as TreeTag;

                if (parTag == null)
                    continue;

                TreeTag thisTag = node.Tag as TreeTag;

                timLynxes.Add(new DocumentTypesLynx
                {
                    GeneralId = parTag.Id,
                    AnotherId = thisTag.Id,
                    TypeStorage = thisTag.FlowType
                });
            }

            // The whole set of bindings now in the tree is passed in one call, not only those
            // changed in this session.
            new DocumentTypesLynxFactory().UpdateAllLynx(timLynxes);

            // Setting DialogResult on a modal form closes it.
            DialogResult = DialogResult.OK;
        }

        private void treeViewEdo_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                DoDragDrop(e.Item, DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Drop handler for both right-hand trees: wherever the node lands, it becomes a child of
        /// the tree's root, which unbinds it.
        /// </summary>
        private void treeViewEdo_DragDrop(object sender, DragEventArgs e)
        {
            var treeView = sender as TreeView;

            treeViewHierarchy.PointToClient(new Point(e.X, e.Y));
            // The drop point is not used; Nodes[0] is the root built by InitializeComponent.
            TreeNode targetNode = treeView.Nodes[0];
            TreeNode draggedNode = (TreeNode)e.Data.GetData(typeof(TreeNode));

            if (!draggedNode.Equals(targetNode))
            {
                if (e.Effect == DragDropEffects.Move)
                {
                    draggedNode.Remove();
                    targetNode.Nodes.Add(draggedNode);
                    // Sort reorders by text so returned nodes fall back among the free types.
                    treeView.Sort();

                    ClearMidNode();
                }

                targetNode?.Parent?.ExpandAll();
                // Marks the form dirty even though the node only returned to a free list.
                IsDroped = true;
            }
        }

        private void DocumentTypeBind_Resize(object sender, EventArgs e)
        {
            // Keeps the Diadoc tree at the top half of the right panel, with the SBIS tree filling
            // the rest; a 562-pixel panel gives 281.
            treeViewDiadoc.Height = treeViewDiadoc.Parent.Height / 2;
        }

        private void DocumentTypeBind_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Prompts only for user closes after at least one drop; "No" closes without saving.
            if (e.CloseReason == CloseReason.UserClosing &&
                IsDroped &&
                MessageBox.Show("Сохранить сделанные изменения?", "Сохранение изменений",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                SaveAndExit();
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns imageList1.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style layout; it creates the two fixed root nodes that BuildDiadocTree and
        /// BuildSbisTree fill, and wires the drag handlers for all three trees.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DocumentTypeBind));
            TreeNode sbisRootNode = new TreeNode("Типы документов СБИС (Saby Docs)");
            TreeNode diadocRootNode = new TreeNode("Типы документов Диадок");
            panel2 = new Panel();
            buttonCancel = new Button();
            buttonApply = new Button();
            panel1 = new Panel();
            splitContainer1 = new SplitContainer();
            treeViewHierarchy = new TreeView();
            imageList1 = new ImageList(components);
            treeViewSbis = new TreeView();
            treeViewDiadoc = new TreeView();
            label1 = new Label();
            panel2.SuspendLayout();
            panel1.SuspendLayout();
            ((ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            SuspendLayout();
            //
            // panel2
            //
            panel2.Controls.Add(buttonCancel);
            panel2.Controls.Add(buttonApply);
            panel2.Dock = DockStyle.Bottom;
            panel2.Location = new Point(0, 594);
            panel2.Name = "panel2";
            panel2.Size = new Size(817, 41);
            panel2.TabIndex = 2;
            //
            // buttonCancel
            //
            buttonCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Location = new Point(729, 11);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 3;
            buttonCancel.Text = "Отмена";
            buttonCancel.UseVisualStyleBackColor = true;
            //
            // buttonApply
            //
            buttonApply.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonApply.Location = new Point(648, 11);
            buttonApply.Name = "buttonApply";
            buttonApply.Size = new Size(75, 23);
            buttonApply.TabIndex = 2;
            buttonApply.Text = "Сохранить";
            buttonApply.UseVisualStyleBackColor = true;
            buttonApply.Click += new EventHandler(buttonApply_Click);
            //
            // panel1
            //
            panel1.Controls.Add(splitContainer1);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 32);
            panel1.Name = "panel1";
            panel1.Size = new Size(817, 562);
            panel1.TabIndex = 3;
            //
            // splitContainer1
            //
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Location = new Point(0, 0);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Panel1.Controls.Add(treeViewHierarchy);
            splitContainer1.Panel2.Controls.Add(treeViewSbis);
            splitContainer1.Panel2.Controls.Add(treeViewDiadoc);
            splitContainer1.Size = new Size(817, 562);
            splitContainer1.SplitterDistance = 489;
            splitContainer1.TabIndex = 2;
            //
            // treeViewHierarchy
            //
            treeViewHierarchy.AllowDrop = true;
            treeViewHierarchy.BorderStyle = BorderStyle.None;
            treeViewHierarchy.Dock = DockStyle.Fill;
            treeViewHierarchy.ImageIndex = 0;
            treeViewHierarchy.ImageList = imageList1;
            treeViewHierarchy.Location = new Point(0, 0);
            treeViewHierarchy.Name = "treeViewHierarchy";
            treeViewHierarchy.SelectedImageIndex = 0;
            treeViewHierarchy.Size = new Size(489, 562);
            treeViewHierarchy.TabIndex = 1;
            treeViewHierarchy.ItemDrag += new ItemDragEventHandler(treeView_ItemDrag);
            treeViewHierarchy.DragDrop += new DragEventHandler(treeViewHierarchy_DragDrop);
            treeViewHierarchy.DragEnter += new DragEventHandler(treeViewAll_DragEnter);
            //
            // imageList1
            //
            // blank images
            imageList1.Images.AddRange(new Image[] { new Bitmap(16, 16), new Bitmap(16, 16) });
            imageList1.TransparentColor = Color.Transparent;
            imageList1.Images.SetKeyName(0, "4531686_font_style_type_icon.png");
            imageList1.Images.SetKeyName(1, "BW_mail_envelope16x16.png");
            //
            // treeViewSbis
            //
            treeViewSbis.AllowDrop = true;
            treeViewSbis.Dock = DockStyle.Fill;
            treeViewSbis.ImageIndex = 0;
            treeViewSbis.ImageList = imageList1;
            treeViewSbis.Location = new Point(0, 275);
            treeViewSbis.Name = "treeViewSbis";
            sbisRootNode.Name = "Узел0";
            sbisRootNode.Text = "Типы документов СБИС (Saby Docs)";
            treeViewSbis.Nodes.AddRange(new TreeNode[] { sbisRootNode });
            treeViewSbis.SelectedImageIndex = 0;
            treeViewSbis.Size = new Size(324, 287);
            treeViewSbis.TabIndex = 3;
            treeViewSbis.ItemDrag += new ItemDragEventHandler(treeViewEdo_ItemDrag);
            treeViewSbis.DragDrop += new DragEventHandler(treeViewEdo_DragDrop);
            treeViewSbis.DragEnter += new DragEventHandler(treeViewAll_DragEnter);
            //
            // treeViewDiadoc
            //
            treeViewDiadoc.AllowDrop = true;
            treeViewDiadoc.Dock = DockStyle.Top;
            treeViewDiadoc.ImageIndex = 0;
            treeViewDiadoc.ImageList = imageList1;
            treeViewDiadoc.Location = new Point(0, 0);
            treeViewDiadoc.Name = "treeViewDiadoc";
            diadocRootNode.Name = "Root";
            diadocRootNode.Text = "Типы документов Диадок";
            treeViewDiadoc.Nodes.AddRange(new TreeNode[] { diadocRootNode });
            treeViewDiadoc.SelectedImageIndex = 0;
            treeViewDiadoc.Size = new Size(324, 275);
            treeViewDiadoc.TabIndex = 2;
            treeViewDiadoc.ItemDrag += new ItemDragEventHandler(treeViewEdo_ItemDrag);
            treeViewDiadoc.DragDrop += new DragEventHandler(treeViewEdo_DragDrop);
            treeViewDiadoc.DragEnter += new DragEventHandler(treeViewAll_DragEnter);
            //
            // label1
            //
            label1.BackColor = SystemColors.Info;
            label1.BorderStyle = BorderStyle.FixedSingle;
            label1.Dock = DockStyle.Top;
            label1.Location = new Point(0, 0);
            label1.Name = "label1";
            label1.Size = new Size(817, 32);
            label1.TabIndex = 4;
            label1.Text = "Для связывания типа документов из системы оператора ЭДО с типом документа в программе перетащите строчку из правого окошка в левое.";
            label1.TextAlign = ContentAlignment.TopCenter;
            //
            // DocumentTypeBind
            //
            AcceptButton = buttonApply;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = buttonCancel;
            ClientSize = new Size(817, 635);
            Controls.Add(panel1);
            Controls.Add(label1);
            Controls.Add(panel2);
            MinimizeBox = false;
            Name = "DocumentTypeBind";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "Связывание с типами документов из различных систем операторов ЭДО";
            FormClosing += new FormClosingEventHandler(DocumentTypeBind_FormClosing);
            Resize += new EventHandler(DocumentTypeBind_Resize);
            panel2.ResumeLayout(false);
            panel1.ResumeLayout(false);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}

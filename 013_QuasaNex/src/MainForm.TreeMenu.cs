/*
 * Builds the right-click menus of the main navigation tree and runs their commands for portfolios
 * (document schemes), nomenclature sections and organizations, along with the tree-mode switch and
 * lazy node expansion. treeViewMain_NodeMouseClick selects the clicked node first, and the
 * node-specific handlers then read their target from treeViewMain.SelectedNode, casting its Tag to
 * NavTreeTag, PortfolioTreeTag or NomenclatureTreeTag. Commands that work on documents take them
 * from the first DocumentBand in panelDocumentBand. After a change, handlers refresh the view by
 * calling TreeViewModeChange, by re-invoking the AfterSelect handler, or by inserting or removing
 * tree nodes directly. The index chosen in cbTreeViewMode sets treeViewMode, and
 * treeViewMain_AfterExpand uses that mode to decide how a placeholder node's subtree is built.
 */
using ClosedXML.Excel;
using DiadocSenderThree;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using RalleRo.Data.Factories;
using RalleRo.Data.Factories.FactSchemes;
using RalleRo.Data.Factories.Security;
using RalleRo.Data.Factories.Subject;
using QuasaNex.Core;
using QuasaNex.Core.Classes;
using QuasaNex.Domain.Items.Scheme;
using QuasaNex.DossierForms;
using QuasaNex.Forms;
using QuasaNex.Forms.Certificate;
using QuasaNex.Forms.DiadocCollation;
using QuasaNex.Forms.NavTree;
using QuasaNex.Forms.NomenclatureForms;
using QuasaNex.Forms.SchemeForms;
using QuasaNex.Forms.SearchForm;
using QuasaNex.Forms.UserControls;
using QuasaNex.MainTreeViewer;
using QuasaNex.NsiForms;
using QuasaNex.SearchForm;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Mail;
using System.Windows.Forms;

namespace QuasaNex
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// The clicked node is made the selected node before the menu is built, because every menu
        /// handler acts on treeViewMain.SelectedNode and not on the node carried by this event.
        /// </summary>
        private void treeViewMain_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (treeViewMain.SelectedNode != e.Node)
            {
                treeViewMain.SelectedNode = e.Node;
            }
            if (e.Button == MouseButtons.Right)
            {
                // A new menu is built on each right-click. It is shown only for nodes whose tag is
                // a NavTreeTag or a NomenclatureTreeTag; any other tag produces no menu.
                ContextMenuStrip menu = new ContextMenuStrip();
                var navTag = e.Node.Tag as NavTreeTag;
                var nomencTag = e.Node.Tag as QuasaNex.Domain.Items.Nomenclature.NomenclatureTreeTag;
                // For navigation nodes, the Organization, Portfolio, Schoolbag and Simplebag types
                // add their own items first. Every navigation node, whatever its type, then gets
                // the inventory item.
                if (navTag != null)
                {

                    if (navTag.NodeType == NavTreeNodeType.Organization)
                    {
                        var portfolioInfo = new ToolStripMenuItem("Сведения о портфелях документов");
                        portfolioInfo.Click += PortfolioInfo_Click;
                        menu.Items.Add(portfolioInfo);
                    }
                    else if (navTag.NodeType == NavTreeNodeType.Portfolio)
                    {
                        // Portfolio_Click opens SetSchemeForm through its parameterless
                        // constructor, so no organization id is passed from this node.
                        menu.Items.Add(new ToolStripMenuItem("Сведения о портфелях документов", null, Portfolio_Click));
                    }
                    else if (navTag.NodeType == NavTreeNodeType.Schoolbag)
                    {
                        // Both create handlers add the new Simplebag nodes as children of this
                        // Schoolbag node. They parse this node's Id as the organization id, using
                        // it as the new scheme's MasterId or passing it to the request object.
                        menu.Items.Add(new ToolStripMenuItem("Сведения о портфелях документов", null, PortfolioInfo_Click));
                        menu.Items.Add(new ToolStripMenuItem("Создать новый портфель", null, AddPortfolioMenuItem_Click));
                        menu.Items.Add(new ToolStripMenuItem("Создать новый портфель для ответа на Требование из ФНС", null, AddPortfolioForDemandMenuItem_Click));
                    } else if (navTag.NodeType == NavTreeNodeType.Simplebag)
                    {
                        // All five Simplebag handlers read SimpleBagId from the node's tag as a
                        // PortfolioTreeTag and use it to find the stored scheme. For a tag to get
                        // here it must also match the NavTreeTag cast above.
                        menu.Items.Add(new ToolStripMenuItem("Просмотр содержимого портфеля документов", null, Simplebag_Click));
                        menu.Items.Add(new ToolStripMenuItem("Найти и добавить документы в портфель", null, BagSearch_Click));
                        menu.Items.Add(new ToolStripMenuItem("Сверка документов портфеля с книгами покупок/продаж", null, Simplebag_BookCollate));
                        menu.Items.Add(new ToolStripMenuItem("Отобрать документы для ответа на Требование из ФНС", null, AppendDemandToPortfolio_Click));
                        menu.Items.Add(new ToolStripMenuItem("Удалить портфель", null, Simplebag_Delete));
                    }
                    // The separator is added only when type-specific items exist. Nodes of other
                    // types, such as LastLoaded, therefore open directly on the inventory item.
                    if (menu.Items.Count > 0)
                    {
                        menu.Items.Add(new ToolStripSeparator());
                    }


                    menu.Items.Add(new ToolStripMenuItem("Сформировать опись документов", null, GetInventoryInfo_Click));

                    // LastLoaded nodes are the one navigation type that does not get the
                    // certificate-validity item.
                    if (navTag.NodeType != NavTreeNodeType.LastLoaded)
                    {
                        if (menu.Items.Count > 0)
                        {
                            menu.Items.Add(new ToolStripSeparator());
                        }
                        menu.Items.Add(new ToolStripMenuItem("Определить сроки действительности ЭП", null, FillCertificateInfo_Click));
                    }
                    // e.Location is relative to the tree control, so the menu opens where the
                    // click happened.
                    menu.Show(treeViewMain, e.Location);
                }
                else if (e.Node.Tag is QuasaNex.Domain.Items.Nomenclature.NomenclatureTreeTag)
                {
                    // On an other-documents (NormaDocument) node the item is added only with the AppendDocToNomenclature
                    // grant, and it is enabled only when NomenclatureWorks is also granted.
                    // Without the second grant the item is visible but greyed.
                    if (nomencTag.TreeLevel == QuasaNex.Domain.Items.Nomenclature.NomencTreeLevel.NormaDocument)
                    {
                        if (SecContext.Obj.IsGrantForGlobal(QuasaNex.Domain.Items.Security.Perm.Enums.GlobalPermissions.AppendDocToNomenclature))
                        {
                            menu.Items.Add(new ToolStripMenuItem("Добавление документов в разделы номенклатуры дел", null, NoneNomenc_Click)
                            {
                                Enabled = SecContext.Obj.IsGrantForGlobal(QuasaNex.Domain.Items.Security.Perm.Enums.GlobalPermissions.NomenclatureWorks)
                            });
                        }
                    }
                    else if (nomencTag.TreeLevel == QuasaNex.Domain.Items.Nomenclature.NomencTreeLevel.Nomenclature)
                    {
                        if (SecContext.Obj.IsGrantForGlobal(QuasaNex.Domain.Items.Security.Perm.Enums.GlobalPermissions.AppendDocToNomenclature))
                        {
                            menu.Items.Add(new ToolStripMenuItem("Добавление документов в раздел номенклатуры дел", null, OrdinaryNomenc_Click)
                            {
                                Enabled = SecContext.Obj.IsGrantForGlobal(QuasaNex.Domain.Items.Security.Perm.Enums.GlobalPermissions.NomenclatureWorks)
                            });
                        }
                    }
                    // A None-level nomenclature node gets neither the attitude item nor the
                    // inventory item. For example, an Organization-level node gets no
                    // level-specific item but does get attitude, a separator and inventory.
                    if (nomencTag.TreeLevel != QuasaNex.Domain.Items.Nomenclature.NomencTreeLevel.None)
                    {
                        menu.Items.Add(new ToolStripMenuItem("Документы и доступные для них разделы номенклатуры дел", null, AttitudeNomenc_Click));
                        if (menu.Items.Count > 0)
                        {
                            menu.Items.Add(new ToolStripSeparator());
                        }
                        menu.Items.Add(new ToolStripMenuItem("Сформировать опись документов", null, GetInventoryInfo_Click));
                    }
                    menu.Show(treeViewMain, e.Location);
                }
            }
        }

        /// <summary>
        /// Returns true with the chosen path only when the user confirms the dialog. On cancel it
        /// returns false and leaves pdfPath empty, so both demand handlers continue only on true.
        /// The filter starts on PDF files, and the user can switch to all files.
        /// </summary>
        private bool getDemandPdf(out string pdfPath)
        {
            pdfPath = string.Empty;
            var ofd = new OpenFileDialog
            {
                Multiselect = false,
                Filter = string.Format("Файлы pdf ({0})|{0}|Все файлы ({1})|{1}", @"*.pdf", @"*.*"),
                FilterIndex = 1,
            };
            if (DialogResult.OK == ofd.ShowDialog())
            {
                pdfPath = ofd.FileName;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Selects the documents named in a demand PDF and writes them into an existing portfolio.
        /// The steps are: pick the file, run ExcecRequest.prepare, stop if foundDocIds is empty,
        /// report both counts, load the portfolio's scheme, apply updateXmlScheme, refresh the
        /// node, and finally list notFoundDocs.
        /// </summary>
        private void AppendDemandToPortfolio_Click(object sender, EventArgs e)
        {
            string pdfPath;
            if (getDemandPdf(out pdfPath)) {
                var portfolioTar = treeViewMain.SelectedNode;
                // The menu offers this item only on Simplebag nodes, whose tag carries the
                // SimpleBagId used to fetch the scheme.
                var portfolioTag = (portfolioTar.Tag as PortfolioTreeTag);
                int bagId = portfolioTag.SimpleBagId;
                // The wait cursor covers only the synchronous prepare call. It is put back before
                // any message box appears.
                var defCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                QuasaNex.Forms.SchemeForms.FnsRequest.ExcecRequest exReq = new QuasaNex.Forms.SchemeForms.FnsRequest.ExcecRequest(pdfPath);
                exReq.prepare();
                Cursor.Current = defCursor;
                if (!exReq.foundDocIds.Any()) { MessageBox.Show("Запрошенные документы не найдены", "Баланс-2: Архив ЭДО"); return; }

                // This is reached only when at least one document was found. The dialog shows the
                // total count from the request next to the number of documents found.
                MessageBox.Show(string.Format("Документов в Требовании: {0}\nДокументов найдено в Архиве: {1}", exReq.allRequestsCount, exReq.foundDocIds.Count), "Баланс-2: Архив ЭДО");

                // If no scheme exists for this id, the handler ends silently, without updating
                // anything or showing the not-found list.
                var scheme = RalleRo.Data.Factories.FactSchemes.SchemeFactory.FetchSchemeOneOrNull(bagId);
                if (scheme != null)
                {
                    defCursor = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    exReq.updateXmlScheme(scheme);
                    // Re-invokes the selection handler for the portfolio node, as a mouse
                    // selection would, so the document panel is rebuilt after the scheme was
                    // updated.
                    treeViewMain_AfterSelect(treeViewMain.SelectedNode, new TreeViewEventArgs(portfolioTar, TreeViewAction.ByMouse));
                    Cursor.Current = defCursor;
                    if (exReq.notFoundDocs.Any())
                    {
                        FileInfoForm.showText(exReq.notFoundDocs);
                    }
                }
            }
        }

        /// <summary>
        /// Creates a new portfolio from a demand PDF under the selected Schoolbag node. int.Parse
        /// throws if the node's Id is not numeric.
        /// </summary>
        private void AddPortfolioForDemandMenuItem_Click(object sender, EventArgs e)
        {
            string pdfPath;
            if (getDemandPdf(out pdfPath))
            {
                var orgTr = treeViewMain.SelectedNode;
                var orgTag = (orgTr.Tag as NavTreeTag);
                int orgId = int.Parse(orgTag.Id);
                var defCursor = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                QuasaNex.Forms.SchemeForms.FnsRequest.ExcecRequest exReq = new QuasaNex.Forms.SchemeForms.FnsRequest.ExcecRequest(pdfPath);
                exReq.prepare();
                Cursor.Current = defCursor;
                if (!exReq.foundDocIds.Any()) { MessageBox.Show("Запрошенные документы не найдены", "Баланс-2: Архив ЭДО"); return; }

                MessageBox.Show(string.Format("Документов в Требовании: {0}\nДокументов найдено в Архиве: {1}", exReq.allRequestsCount, exReq.foundDocIds.Count), "Баланс-2: Архив ЭДО");

                // createScheme receives the organization id and a callback that shows SchemeEdit
                // for the prepared scheme and returns true only on OK. Nothing is created unless
                // createScheme returns true.
                if (exReq.createScheme(orgId, (schemeOne) =>
                      DialogResult.OK == new SchemeEdit(schemeOne).ShowDialog()))
                {
                    defCursor = Cursor.Current;
                    Cursor.Current = Cursors.WaitCursor;
                    // create returns the id of the new portfolio, and that id becomes SimpleBagId
                    // in the node tag below.
                    var createdId = exReq.create();
                    Cursor.Current = defCursor;
                    // This tag sets NodeType and SimpleBagId but leaves Id unset. The Simplebag
                    // menu handlers above read only SimpleBagId. Image index 1 matches the
                    // portfolio nodes built in AddPortfolioMenuItem_Click.
                    var newTreeNode = new TreeNode { Text = exReq.briefCaseName, ImageIndex = 1, SelectedImageIndex = 1, Tag = new PortfolioTreeTag { NodeType = NavTreeNodeType.Simplebag, SimpleBagId = createdId } };
                    // The node is inserted at position 0 so the new portfolio appears first among
                    // its siblings.
                    orgTr.Nodes.Insert(0, newTreeNode);
                    // Setting SelectedNode raises AfterSelect, so the new portfolio's contents are
                    // loaded as if the user had clicked it.
                    treeViewMain.SelectedNode = newTreeNode;
                    if (exReq.notFoundDocs.Any())
                    {
                        FileInfoForm.showText(exReq.notFoundDocs);
                    }
                }
            }
        }

        /// <summary>
        /// The confirmation dialog defaults to No (Button2), so pressing Enter does not delete. On
        /// Yes, the stored scheme is removed first, and then the node is taken out of its parent's
        /// collection.
        /// </summary>
        private void Simplebag_Delete(object sender, EventArgs e)
        {
            var dialogResult = MessageBox.Show(@"Удалить выбранный портфель документов?", @"Удаление портфеля", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (dialogResult == DialogResult.Yes)
            {
                var portfolio = treeViewMain.SelectedNode;
                int id = (portfolio.Tag as PortfolioTreeTag).SimpleBagId;
                new SchemeFactory().RemoveScheme(id);
                // Simplebag nodes are always added under a Schoolbag node, so Parent is set for
                // them.
                portfolio.Parent.Nodes.Remove(portfolio);
            }
        }

        private void AddPortfolioMenuItem_Click(object sender, EventArgs e)
        {
            // The direct cast throws if the tag is not a NavTreeTag. The type check that follows
            // makes the handler do nothing outside Schoolbag nodes.
            var orgTag = (NavTreeTag)treeViewMain.SelectedNode.Tag;
            if (orgTag.NodeType != NavTreeNodeType.Schoolbag)
            {
                return;
            }
            // The draft scheme starts with a default name, the current time and the Schoolbag
            // node's Id parsed as MasterId. It is saved only if SchemeEdit returns OK.
            var newScheme = new SchemeOne { Name = "Новый портфель", SetSchemeDate = DateTime.Now, MasterId = int.Parse(orgTag.Id) };
            var schemeForm = new SchemeEdit(newScheme);
            if (schemeForm.ShowDialog() == DialogResult.OK)
            {
                var shFactory = new SchemeFactory();
                // SetScheme returns the new id. The saved record is then read back from
                // GetSetScheme, so the node's text and tag come from stored values and not from
                // the draft.
                int id = shFactory.SetScheme(newScheme);
                var scheme = shFactory.GetSetScheme().FirstOrDefault(f => f.Id == id);
                var portfolioNode = new TreeNode
                {
                    Text = scheme.Name,
                    Tag = new PortfolioTreeTag {
                        NodeType = NavTreeNodeType.Simplebag,
                        Id = scheme.MasterId.ToString(),
                        SimpleBagId = scheme.Id
                    },
                    ImageIndex = 1,
                    SelectedImageIndex = 1
                };
                // Unlike the demand-based creation, which inserts at position 0, this adds the
                // node as the last child of the Schoolbag node.
                treeViewMain.SelectedNode.Nodes.Add(portfolioNode);
                TreeViewModeChange();
                treeViewMain.SelectedNode = portfolioNode;
            }
        }

        private void AttitudeNomenc_Click(object sender, EventArgs e)
        {
            // Uses the first DocumentBand in panelDocumentBand. If the panel has none, FirstOrDefault
            // returns null and the call throws.
            var docReview = panelDocumentBand.Controls.OfType<DocumentBand>().FirstOrDefault().GetDocReview();
            // The ids come from the band's current review list, in the order that list gives.
            var docIds = docReview.Select(s => s.DocId).ToArray();
            // Stays 0 when the selected node has no nomenclature tag. The menu offers this item
            // only on nomenclature nodes, where the node's Year is used instead.
            int underYear = 0;
            var nomencTag = treeViewMain.SelectedNode.Tag as QuasaNex.Domain.Items.Nomenclature.NomenclatureTreeTag;
            if (nomencTag != null)
            {
                underYear = nomencTag.Year;
            }
            var attittudeForm = new AttitudeForm(docIds, underYear); ;
            attittudeForm.ShowDialog(this);
        }

        /// <summary>
        /// The tree level is checked again because Id is read as a nomenclature section id and
        /// passed to LynxNomenclatureDoc. The tree is refreshed after the dialog closes, whatever
        /// its result.
        /// </summary>
        private void OrdinaryNomenc_Click(object sender, EventArgs e)
        {
            var nomencTag = treeViewMain.SelectedNode.Tag as QuasaNex.Domain.Items.Nomenclature.NomenclatureTreeTag;
            if (nomencTag != null && nomencTag.TreeLevel == QuasaNex.Domain.Items.Nomenclature.NomencTreeLevel.Nomenclature)
            {
                var nomencForm = new LynxNomenclatureDoc(nomencTag.Id.Value);
                nomencForm.ShowDialog();
                TreeViewModeChange();
            }
        }

        /// <summary>
        /// Opens a search for a nomenclature section within the selected node's year and the
        /// organization found among its ancestors, then opens the chosen section for adding
        /// documents.
        /// </summary>
        private void NoneNomenc_Click(object sender, EventArgs e)
        {
            var nomencTag = treeViewMain.SelectedNode.Tag as QuasaNex.Domain.Items.Nomenclature.NomenclatureTreeTag;
            if (nomencTag != null) // ищем корень
            {
                TreeNode trNode = treeViewMain.SelectedNode;
                int orgId = 0;
                // Walks up to the root. If several Organization ancestors exist, the topmost one wins,
                // because later matches overwrite orgId.
                while (trNode != null)
                {
                    var tag = trNode.Tag as QuasaNex.Domain.Items.Nomenclature.NomenclatureTreeTag;
                    if (tag != null && tag.TreeLevel == QuasaNex.Domain.Items.Nomenclature.NomencTreeLevel.Organization) // СЕЙЧАС ТОЛЬКО ОРГАНИЗАЦИИ
                    {
                        orgId = tag.Id.Value;
                    }
                    trNode = trNode.Parent;
                }
                // 0 means no Organization-level ancestor was found, and the handler then returns
                // without showing anything. An organization whose Id is 0 would be handled the
                // same way.
                if (orgId == 0)
                {
                    return;
                }
                // Example: a NormaDocument node for year 2023 under an Organization node with Id 7
                // opens NomenclatureFindForm(2023, 7). On OK, its ReturnValue is passed to
                // LynxNomenclatureDoc.
                var form = new NomenclatureFindForm(nomencTag.Year, orgId);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    var nomencForm = new LynxNomenclatureDoc(form.ReturnValue);
                    nomencForm.ShowDialog();
                    TreeViewModeChange();
                }
            }
        }

        private void GetInventoryInfo_Click(object sender, EventArgs e)
        {
            // This depends on a DocumentBand being present in panelDocumentBand, the same as the attitude
            // handler does.
            var documentBand = panelDocumentBand.Controls.OfType<DocumentBand>().FirstOrDefault().GetDocReview();
            // The inventory form receives the band's review list together with the value returned
            // by ConcatenateScopeInfo.
            var form = new QuasaNex.Forms.Reports.DocInventory.DocInventoryForm(documentBand, ConcatenateScopeInfo());
            form.ShowDialog();
        }

        private void FillCertificateInfo_Click(object sender, EventArgs e)
        {
            // Uses the same first DocumentBand as the other document commands, but takes only its
            // document ids. The tree is refreshed after the certificate form closes.
            var documentIds = panelDocumentBand.Controls.OfType<DocumentBand>().FirstOrDefault().GetDocumentIds();
            var form = new CertificateForDocForm(documentIds);
            form.ShowDialog();
            TreeViewModeChange();
        }

        /// <summary>
        /// The scheme is found by SimpleBagId in the full list returned by GetSetScheme. A node
        /// that is not a portfolio, or that has no matching scheme, ends the handler silently.
        /// </summary>
        private void Simplebag_BookCollate(object sender, EventArgs e)
        {
            object tag = treeViewMain.SelectedNode.Tag;
            var simpleBagTag = tag as PortfolioTreeTag;
            if (simpleBagTag != null)
            {
                var factory = new SchemeFactory();
                var scheme = factory.GetSetScheme().FirstOrDefault(f => f.Id == simpleBagTag.SimpleBagId);
                if (scheme == null) { return; } // на всякий случай
                // Owner is set on the collation form before it is shown modally.
                var form = new BookCollation { Owner = this, Scheme = scheme };
                form.ShowDialog();
            }
        }

        private void BagSearch_Click(object sender, EventArgs e)
        {
            object tag = treeViewMain.SelectedNode.Tag;
            var simpleBagTag = tag as PortfolioTreeTag;
            if (simpleBagTag != null)
            {
                var factory = new SchemeFactory();
                // Unlike the two sibling handlers, this one does not check the lookup result for
                // null. FileFindForm receives the SimpleBagId either way, and Scheme may be null.
                var scheme = factory.GetSetScheme().FirstOrDefault(f => f.Id == simpleBagTag.SimpleBagId);
                var form = new FileFindForm { briefCaseProps = new BriefCaseProps { SimpleBagId = simpleBagTag.SimpleBagId, Scheme = scheme } };
                form.ShowDialog(this);
                // The portfolio node is re-selected through the AfterSelect handler every time the
                // search dialog closes, whatever its result, so documents added there appear in
                // the panel.
                treeViewMain_AfterSelect(treeViewMain.SelectedNode, new TreeViewEventArgs(treeViewMain.SelectedNode, TreeViewAction.ByMouse));
            }
        }

        private void Simplebag_Click(object sender, EventArgs e)
        {
            object tag = treeViewMain.SelectedNode.Tag;
            var tmp = tag as PortfolioTreeTag;
            if (tmp != null)
            {
                var factory = new SchemeFactory();
                var scheme = factory.GetSetScheme().FirstOrDefault(f => f.Id == tmp.SimpleBagId);
                if (scheme == null) { return; } // на всякий случай
                var schemeView = new SchemeViewForm(scheme);
                // Only on OK is the edited scheme from the view form copied into XmlScheme and
                // saved with UpdateScheme. Cancelling leaves the stored scheme untouched.
                if (schemeView.ShowDialog() == DialogResult.OK)
                {
                    scheme.XmlScheme = schemeView.Scheme;
                    factory.UpdateScheme(scheme);
                }
            }
        }

        private void Portfolio_Click(object sender, EventArgs e)
        {
            var orgTag = (NavTreeTag)treeViewMain.SelectedNode.Tag;
            var setScheme = new SetSchemeForm();
            setScheme.ShowDialog();
        }

        /// <summary>
        /// Only Schoolbag nodes open the scheme list, which is built for the node's Id parsed as an
        /// organization id. On any other node type the handler does nothing.
        /// </summary>
        private void PortfolioInfo_Click(object sender, EventArgs e)
        {
            var orgTag = (NavTreeTag)treeViewMain.SelectedNode.Tag;
            if (orgTag.NodeType == NavTreeNodeType.Schoolbag)
            {
                var setScheme = new SetSchemeForm(int.Parse(orgTag.Id));
                setScheme.ShowDialog();
            }
        }

        /// <summary>
        /// Loads the organization for the node's parsed Id and checks the per-organization Edit
        /// grant before opening the editor. When no organization is found, nothing happens and no
        /// message is shown.
        /// </summary>
        private void OrgMenuItem_Click(object sender, EventArgs e)
        {
            var orgTag = (NavTreeTag)treeViewMain.SelectedNode.Tag;
            var factory = new SubjectFactory();
            var lst = factory.GetSubjectList(new int[1] { int.Parse(orgTag.Id) }, true);
            var orga = lst.FirstOrDefault();
            if (orga != null && !SecContext.Obj.IsGrantForOrg(QuasaNex.Domain.Items.Security.Perm.Enums.OrgPermissions.Edit, orga.Id))
            {
                MessageBox.Show("Недостаточно полномочий для выполнения данной операции.\nОбратитесь к администратору программы Баланс-2: Архив ЭДО.", @"Баланс-2: Архив ЭДО. Проверка полномочий", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (orga != null)
            {
                var form = new OrganizationEditForm(orga);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // The tree is refreshed only when the user confirms the edit and UpdateSubject
                    // reports success.
                    if (factory.UpdateSubject(orga))
                    {
                        TreeViewModeChange();
                    }
                }
            }
        }
        
        /// <summary>
        /// The sender form opens only with the global DiadocSend grant. Without it the user sees a
        /// warning and nothing else happens.
        /// </summary>
        private void ToolStripMenuItemDiadocSender_Click(object sender, EventArgs e)
        {
            if (!SecContext.Obj.IsGrantForGlobal(QuasaNex.Domain.Items.Security.Perm.Enums.GlobalPermissions.DiadocSend))
            {
                MessageBox.Show("Недостаточно полномочий для выполнения данной операции.\nОбратитесь к администратору программы Баланс-2: Архив ЭДО.", @"Баланс-2: Архив ЭДО. Проверка полномочий", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            new DiadocSenderForm().ShowDialog(this);
        }

        private void ToolStripMenuItemDocSheme_Click(object sender, EventArgs e)
        {
            // Opens the scheme list without an organization id, just like Portfolio_Click.
            var setScheme = new SetSchemeForm();
            setScheme.ShowDialog();
        }

        /// <summary>
        /// Maps the combo index to treeViewMode, so the combo's item order must match these cases:
        /// 0 for organization/year, 1 for organization, 2 for year, 3 for last loaded, 4 for
        /// nomenclature and 5 for Bank of Russia correspondence. Any other index, such as -1 when
        /// nothing is selected, leaves treeViewMode unchanged.
        /// </summary>
        private void TreeViewModeGotValue()
        {
            switch (cbTreeViewMode.SelectedIndex)
            {
                case 0:
                    treeViewMode = MainTreeViewer.TreeViewMode.OrganizationYearView;
                    break;

                case 1:
                    treeViewMode = MainTreeViewer.TreeViewMode.OrganizationView;
                    break;

                case 2:
                    treeViewMode = MainTreeViewer.TreeViewMode.YearView;
                    break;

                case 3:
                    treeViewMode = MainTreeViewer.TreeViewMode.LastLoaded;
                    break;
                case 4:
                    treeViewMode = MainTreeViewer.TreeViewMode.NomenclatureView;
                    break;
                case 5:
                    treeViewMode = MainTreeViewer.TreeViewMode.BankOfRussiaCorrespondence;
                    break;
            }
            // The raw index is stored in the local settings even when no case matched. For
            // example, index 3 sets LastLoaded and saves 3.
            LocalSettings.Instance.TreeViewMode = cbTreeViewMode.SelectedIndex;
        }

        private void cbTreeViewMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            TreeViewModeGotValue();
            // When the new mode produces an empty tree, the user controls in panelDocumentBand are
            // removed so the panel does not keep showing stale content.
            if (treeViewMain.Nodes.Count == 0)
            {
                panelDocumentBand.GetAllControls<UserControl>().ForEach(fe => panelDocumentBand.Controls.Remove(fe));
            }
        }

        private void treeViewMain_AfterExpand(object sender, TreeViewEventArgs e)
        {
            var tag = e.Node.Tag as NavTreeTag;
            // The context is built from the expanded node before the placeholder check. The year,
            // quarter, organization and counteragent values below all come from it.
            NavTreeContext context = CreateNavTreeContext(e.Node);
            // Lazy loading: a collapsed node holds one placeholder child whose tag has NodeType
            // None. Only then is the real subtree built and swapped in, so expanding the node
            // again does not query a second time. A child whose tag is not a NavTreeTag is
            // never treated as a placeholder.
            if (e.Node.Nodes.Count == 1 && e.Node.Nodes[0].Tag is NavTreeTag && ((NavTreeTag)e.Node.Nodes[0].Tag).NodeType == NavTreeNodeType.None && tag != null)
            {
                // In organization/year mode, expanding a Quarter node loads the organizations for
                // that year and quarter. Expanding an Organization node loads its counteragents
                // for the same year and quarter. int.Parse requires those context values to be
                // numeric.
                if (treeViewMode == MainTreeViewer.TreeViewMode.OrganizationYearView)
                {
                    switch (tag.NodeType)
                    {
                        case NavTreeNodeType.Quarter:
                            InsertSubTree(e.Node, MainTreeViewerOld.BuildOrgsView(int.Parse(context.Year), int.Parse(context.Quarter)));
                            break;
                        case NavTreeNodeType.Organization:
                            InsertSubTree(e.Node, MainTreeViewerOld.BuildCounterAgentsView(int.Parse(context.Year), int.Parse(context.Quarter), int.Parse(context.OrgId)));
                            break;
                    }
                }
                else if (treeViewMode == MainTreeViewer.TreeViewMode.OrganizationView)
                {
                    switch (tag.NodeType)
                    {
                        case NavTreeNodeType.Organization:
                            InsertSubTree(e.Node, MainTreeViewerOld.BuildCounterAgentsView(0, 0, int.Parse(context.OrgId)));
                            break;
                        case NavTreeNodeType.CounterAgent:
                            // Example: OrgId "15" and a blank CounteragentId give
                            // BuildYearView(15, 0).
                            InsertSubTree(e.Node, MainTreeViewerOld.BuildYearView(string.IsNullOrWhiteSpace(context.OrgId) ? 0 : int.Parse(context.OrgId), string.IsNullOrWhiteSpace(context.CounteragentId) ? 0 : int.Parse(context.CounteragentId)));
                            break;
                    }
                }
            }
        }
    }
}

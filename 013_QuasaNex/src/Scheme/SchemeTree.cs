/*
 * Converts document-portfolio schemes between XML strings and WinForms TreeView nodes and edits
 * the File entries inside them. The XML has a Root element with a Path attribute, SubDirectory
 * elements for folders, and File elements whose text is the numeric document id, with name, date,
 * deleted and key flags as attributes. AddNodes and BuldTreeView turn the XML into nodes: folders
 * have no Tag, and documents are tagged with DocumentToScheme. BuildXmlFromTree and the TreeNode
 * Recurse write the same shape back. DocFlowFactory supplies dates, existence checks and new
 * document data, and the static rootName links BuildSchemeXmlByFiles to the DirectoryInfo Recurse.
 */
using QuasaNex.Domain.Items.DocFlow;
using QuasaNex.Domain.Items.Scheme;
using RalleRo.Data.Factories.FactFlows;
using QuasaNex.Core.Classes;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace QuasaNex.Scheme
{
    public class SchemeTree
    {
        /// <summary>
        /// Compare returns 0 only when x has no Tag and y has one, and -1 for every other pair,
        /// including two folders or two documents.
        /// </summary>
        private class NodeSorter : System.Collections.IComparer
        {
            public int Compare(object x, object y)
            {
                var node2 = x as TreeNode;
                var node1 = y as TreeNode;

                if (node2.Tag is null && !(node1.Tag is null))
                    return 0;
                else
                    return -1;
            }
        }
        /// <summary>
        /// Static and shared by all callers; written by BuildSchemeXmlByFiles when it starts a new
        /// document and read by the DirectoryInfo Recurse.
        /// </summary>
        private static string rootName;

        public static string BuildSchemeXml(string rootDir, Dictionary<int, FileInfo> fileInfoDict)
        {
            return string.Empty;
        }

        /// <summary>
        /// With no existing XML a fresh Root is created; otherwise the string is parsed and kept.
        /// Each item becomes a File appended directly under Root, with its Id as text and
        /// placeholder name and date when they are missing, so repeated calls add duplicates rather
        /// than merging.
        /// </summary>
        public static string BuildSchemeXmlByFiles(List<DocumentToScheme> fileList, string xmlScheme = null)
        {
            XDocument xDoc;
            if (xmlScheme is null)
            {
                xDoc = new XDocument();
                xDoc.Declaration = new XDeclaration("1.0", "UTF-8", "");
                rootName = "Новая состав портфеля";
                var xRoot = new XElement("Root", new XAttribute("Path", rootName));
                xRoot.Value = rootName;
                xDoc.Add(xRoot);
            }
            else
                xDoc = XDocument.Load(new StringReader(xmlScheme));

            if (!(fileList is null))

                foreach (var fileItem in fileList)
                {
                    xDoc.Root?.Add(new XElement("File", new XAttribute("FileName", fileItem.DocumentName ?? "Без имени"), new XAttribute("DocDate", fileItem.DocumentDate ?? "Без даты")) { Value = fileItem.Id.ToString() });
                }
            return xDoc.ToString();
        }

        /// <summary>
        /// A null or empty name falls back to the default portfolio title, which becomes both the
        /// Path attribute and the Root text.
        /// </summary>
        public static string BuildEmptySchemeXml(string complectName)
        {
            var xDoc = new XDocument();
            xDoc.Declaration = new XDeclaration("1.0", "UTF-8", "");
            if (string.IsNullOrEmpty(complectName))
                complectName = "Новый состав портфеля";

            var xRoot = new XElement("Root", new XAttribute("Path", complectName));
            xRoot.Value = complectName;
            xDoc.Add(xRoot);
            return xDoc.ToString();
        }

        /// <summary>
        /// Path is cut from the first occurrence of rootName onward: with rootName "Docs" and
        /// FullName "C:\x\Docs\A", Path is "Docs\A". Each child's subtree is filled before it is
        /// attached to its parent.
        /// </summary>
        private static void Recurse(DirectoryInfo dirInfo, XElement element)
        {
            foreach (var subDirectory in dirInfo.GetDirectories())
            {
                var idx = subDirectory.FullName.IndexOf(rootName);
                var path = subDirectory.FullName.Substring(idx);
                var child = new XElement("SubDirectory", new XAttribute("Path", path)) { Value = subDirectory.Name }; 
                Recurse(subDirectory, child);
                element.Add(child);
            }
        }

        /// <summary>
        /// Rebuilds Name as the parent's Name plus the last backslash segment, then recurses, so
        /// parents are renamed before children and each child sees its parent's new Name. Example:
        /// parent "Root\A" and node "Old\B" give "Root\A\B". A name ending in a backslash has an
        /// empty last segment and is kept whole.
        /// </summary>
        public static void RenameTreeNodeName(TreeNode node)
        {
            var arrNames = node.Name.Split('\\');
            var nodeName = string.IsNullOrEmpty(arrNames.LastOrDefault()) ? node.Name : arrNames.LastOrDefault();    
            node.Name = node.Parent==null? nodeName : (node.Parent.Name+ '\\' + nodeName);
            foreach (var item in node.Nodes)
            {
                RenameTreeNodeName((TreeNode)item);
            }
        }

        /// <summary>
        /// Rebuilds the tree from schemeOne.XmlScheme under one top node named after the scheme,
        /// then decorates the document nodes. BeginUpdate and EndUpdate wrap the changes so the
        /// control redraws once.
        /// </summary>
        public static void BuldTreeView(TreeView tree, SchemeOne schemeOne)
        {
            var document = XDocument.Load(new StringReader(schemeOne.XmlScheme));
            tree.BeginUpdate();
            tree.Nodes.Clear();
            var node = new TreeNode(schemeOne.Name) { Name = schemeOne.Name};

            AddNodes(document.Root, node);
            tree.Nodes.Add(node);

            var descTree = tree.Nodes.Descendants().Where(w => !(w.Tag is null)).ToList();
            // Document names that appear on more than one tagged node; only these get a date
            // suffix.
            var group =descTree
                .GroupBy(g => g.Text, (a, b) => new { text = a, count = b.Count() })
                .Where(w => w.count > 1).Select(s => s.text).ToList();
            var docFlow = new DocFlowFactory();
            descTree.ForEach(fe =>
            {
                if (fe.Tag is DocumentToScheme scheme)
                {
                    // Присоединить даты к документам-дубликатам
                    if (group.Any(a => a == scheme.DocumentName))
                    {
                        // The stored DocDate is used when present; when it is empty, the date is
                        // fetched from the database and formatted dd.MM.yyyy, giving labels like
                        // "Invoice<dd.MM.yyyy>". A date that cannot be found leaves "Invoice<>".
                        var date = string.IsNullOrEmpty(scheme.DocumentDate) ?
                            docFlow.GetDocumentBriefData(new[] { long.Parse(scheme.Id) }).FirstOrDefault()?.Docdate?.ToString("dd.MM.yyyy")
                            : scheme.DocumentDate;
                        fe.Text = $"{fe.Text}<{date}>";
                    }
                    // The Contains check keeps the suffix from being added twice. The node is set
                    // italic and its tag is flagged, so the TreeNode Recurse later writes
                    // IsDocumentDeleted as True.
                    if (!docFlow.ExistsDocument(long.Parse(scheme.Id)) && !fe.Text.Contains("удален из БД"))
                    {
                        fe.Text += " (удален из БД)";
                        fe.NodeFont = new System.Drawing.Font(fe.TreeView.Font, FontStyle.Italic);
                        ((DocumentToScheme)fe.Tag).IsDocumentDeleted = true;
                    }
                }
            });

            // Assigning a sorter makes the TreeView sort its nodes with it; ExpandAll then opens
            // every level.
            tree.TreeViewNodeSorter = new NodeSorter();
            tree.EndUpdate();
            tree.ExpandAll();
        }

        /// <summary>
        /// Recursive, with one node per child element. A File becomes a document node whose Text is
        /// FileName and whose Tag copies the id, name, date and both flags, each flag false when
        /// its attribute is absent. Any other element becomes a folder node whose Name is its Path
        /// attribute. Each child subtree is built before it is added to the parent node.
        /// </summary>
        public static void AddNodes(XElement element, TreeNode node)
        {
            foreach (var child in element.Elements())
            {
                var subNode = new TreeNode();
                if (child.Name.ToString() == "File")
                {
                    subNode.Text = child.Attribute("FileName")?.Value;
                    subNode.Tag = new DocumentToScheme { Id = child.Value, DocumentName = child.Attribute("FileName")?.Value, DocumentDate = child.Attribute("DocDate")?.Value, IsDocumentDeleted = child.Attribute("IsDocumentDeleted") != null ? bool.Parse(child.Attribute("IsDocumentDeleted").Value) : false, KeyDocument = child.Attribute("KeyDocument") != null ? bool.Parse(child.Attribute("KeyDocument").Value) : false };
                    subNode.ImageIndex = 2;
                    subNode.SelectedImageIndex = 2;
                }
                else
                {
                    // Uses the element's leading text as the label; a folder saved with an empty
                    // name has none and gets an empty label.
                    subNode.Text = (child.FirstNode as XText)?.Value;
                    subNode.Name = child.Attribute("Path")?.Value;
                    subNode.ImageIndex = 0;
                    subNode.SelectedImageIndex = 1;
                }
                AddNodes(child, subNode);
                node.Nodes.Add(subNode);
            }
        }

        // Создать XML схемы из дерева
        public static string BuildXmlFromTree(TreeView tree)
        {
            // Only the first top-level node is written; any further top-level nodes are ignored.
            // Its Text becomes the Root Path, and unlike BuildEmptySchemeXml, the Root gets no
            // text of its own.
            var xDoc = new XDocument();
            xDoc.Declaration = new XDeclaration("1.0", "UTF-8", "");
            TreeNode top = null;
            foreach (TreeNode node in tree.Nodes)
            {
                if (node.Parent == null)
                {
                    top = node;
                    break;
                }
            }
            XElement xRoot = new XElement("Root");
            xRoot.SetAttributeValue("Path", top.Text);
            Recurse(top, xRoot);
            xDoc.Add(xRoot);
            return xDoc.ToString();
        }

        /// <summary>
        /// Nodes without a Tag become SubDirectory elements whose Path is the node's FullPath;
        /// tagged nodes become File elements with the id as text. Flags are written as "True" or
        /// "False", which AddNodes reads back with bool.Parse, so a load-and-save round trip keeps
        /// them.
        /// </summary>
        private static void Recurse(TreeNode node, XElement element)
        {
            foreach (TreeNode subNode in node.Nodes)
            {
                XElement child;
                if (subNode.Tag is null)
                    child = new XElement("SubDirectory", new XAttribute("Path", subNode.FullPath)) { Value = subNode.Text};
                else
                {
                    var scheme = (DocumentToScheme)subNode.Tag;
                    child = new XElement("File", 
                            new XAttribute("FileName", scheme.DocumentName), 
                            new XAttribute("DocDate", scheme.DocumentDate ?? string.Empty),
                            new XAttribute("IsDocumentDeleted", scheme.IsDocumentDeleted.ToString() ?? string.Empty), 
                            new XAttribute("KeyDocument", scheme.KeyDocument.ToString()))
                    { Value = scheme.Id };
                }
                Recurse(subNode, child);
                element.Add(child);
            }
        }
        /// <summary>
        /// Adds a File under Root for each dictionary id not found as the text of any File in the
        /// scheme; existing entries keep their names. Example: a scheme holding 5, given files {5,
        /// 7}, gains only 7.
        /// </summary>
        public static string ActualityFileId(string scheme, Dictionary<long, string> files)
        {
            var document = XDocument.Load(new StringReader(scheme));
            foreach (var item in files)
            {
                if (document.Descendants("File").FirstOrDefault(f => f.Value == item.Key.ToString()) == null)
                    document.Root.Add(new XElement("File", new XAttribute("FileName", item.Value)) { Value = item.Key.ToString() });
            }
            return document.ToString();
        }
        /// <summary>
        /// Returns every File id in document order, nested ones included; repeated ids are kept.
        /// </summary>
        public static List<long> GetDocId(string scheme)
        {
            return XDocument.Load(new StringReader(scheme)).Descendants("File").Aggregate(new List<long>(), (o, a) =>
            {
                o.Add(long.Parse(a.Value));
                return o;
            });
        }

        /// <summary>
        /// Pairs each File id with its Note attribute, or with an empty string when the attribute
        /// is absent.
        /// </summary>
        public static List<(long, string)> GetDocTuples(string scheme)
        {
            return XDocument.Load(new StringReader(scheme)).Descendants("File").Aggregate(new List<(long, string)>(), (o, a) =>
            {
                o.Add((
                    long.Parse(a.Value),
                    a.Attribute("Note") == null ? string.Empty : a.Attribute("Note").Value
                ));
                return o;
            });
        }
        /// <summary>
        /// Returns the Root's Case attribute, or an empty string when it is absent.
        /// </summary>
        public static string GetSchemeCase(string scheme)
        {
            var document = XDocument.Load(new StringReader(scheme));
            return document.Root.Attribute("Case") != null ? document.Root.Attribute("Case").Value : string.Empty;
        }

        /// <summary>
        /// For each id, removes only the first File in the whole document whose text matches. An id
        /// present twice leaves one copy, and unknown ids are ignored.
        /// </summary>
        public static string RemoveFileId(string scheme, long[] arrayId)
        {
            var document = XDocument.Load(new StringReader(scheme));
            foreach (var item in arrayId)
            {
                var element = document.Descendants("File").FirstOrDefault(f => f.Value == item.ToString());
                element?.Remove();
            }
            return document.ToString();
        }

        /// <summary>
        /// Makes one database query per id and appends a document node under the given node in
        /// array order. The date is stored through the value's default ToString, not the dd.MM.yyyy
        /// form used in BuldTreeView.
        /// </summary>
        public static void AppendFiles(long[] arrayId, TreeNode node)
        {
            foreach (var item in arrayId)
            {
                var docItem = new DocFlowFactory().GetDocumentBriefData(new long[] { item }).FirstOrDefault();
                var newNode = new TreeNode(docItem.DocName)
                {
                    Tag = new DocumentToScheme { Id = item.ToString(), DocumentName = docItem.DocName, DocumentDate = docItem.Docdate.ToString() },
                    ImageIndex = 2,
                    SelectedImageIndex = 2
                };
                node.Nodes.Add(newNode);
            }
        }
    }
}

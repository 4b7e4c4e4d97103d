/*
 * Builds a WinForms navigation branch of portfolios and their bags. The constructor loads
 * portfolio id and name pairs and the bag collection from a SchemeFactory once. BuildPortfolioNode
 * reads those cached properties to make a root node, one child per portfolio, and under each
 * portfolio the bags whose MasterId equals that portfolio's id. Each node carries a
 * PortfolioTreeTag whose NodeType marks its level.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RalleRo.Data.Factories.FactSchemes;
using QuasaNex.Domain.Items.Scheme;
using QuasaNex.Forms.NavTree;


namespace QuasaNex.MainTreeViewer
{
    public class MainTreeViewPortfolio
    {
        /// <summary>
        /// Названия портфелей и их Id
        /// </summary>
        private List<(int, string)> PortfolioSet { get; set; }
        
        /// <summary>
        /// Множество сумок
        /// </summary>
        private SchemeCollection SetScheme { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        public MainTreeViewPortfolio()
        {
            // Loading happens only here, so every BuildPortfolioNode call reuses the same
            // PortfolioSet and SetScheme.
            InitData();
        }
       
        /// <summary>
        /// Инициализация данными
        /// </summary>
        private void InitData()
        {
            SchemeFactory factScheme = new SchemeFactory();

            PortfolioSet = factScheme.GetSchemeNodes();

            SetScheme = factScheme.GetSetScheme();
        }


        /// <summary>
        /// Создает ветвь для узла 'Портфели'
        /// </summary>
        /// <returns></returns>
        public TreeNode BuildPortfolioNode()
        {
            TreeNode master = new TreeNode
            {
                Text = "Портфели документов",
                Tag = new PortfolioTreeTag
                {
                    NodeType = NavTreeNodeType.Portfolio
                },
                ImageIndex = 1,
                SelectedImageIndex = 1
            };

            List<TreeNode> detailNodeList = new List<TreeNode>();

            // Portfolio nodes keep the factory's order; Item1 is the numeric id, Item2 the shown
            // text.
            foreach (var portfolioItem in PortfolioSet)
            {
                TreeNode detail = new TreeNode
                {
                    Text = portfolioItem.Item2,
                    Tag = new PortfolioTreeTag
                    {
                        NodeType = NavTreeNodeType.Schoolbag,
                        Id = portfolioItem.Item1.ToString()
                    },
                    ImageIndex = 1,
                    SelectedImageIndex = 1
                };

                // сумки в портфеле
                var ss = SetScheme.Where(w => w.MasterId == portfolioItem.Item1).OrderByDescending(o => o.Id).ToList();

                // Bags come highest Id first; a portfolio with no matching bags still gets its
                // node, just without children.
                foreach (var item in ss)
                {
                    detail.Nodes.Add(new TreeNode
                    {
                        Text = item.Name,
                        Tag = new PortfolioTreeTag
                        {
                            NodeType = NavTreeNodeType.Simplebag,
                            Id = portfolioItem.Item1.ToString(),
                            SimpleBagId = item.Id
                        },
                        ImageIndex = 1,
                        SelectedImageIndex = 1
                    });
                }

                detailNodeList.Add(detail);
            }

            // Portfolio nodes are collected first, then attached to the root in one AddRange call.
            master.Nodes.AddRange(detailNodeList.ToArray());
            
            return master;
        }
    }
}

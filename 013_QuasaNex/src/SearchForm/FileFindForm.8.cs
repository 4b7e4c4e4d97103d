using System.Windows.Forms;

namespace QuasaNex.SearchForm
{
    /// <summary>
    /// Форма поиска файлов
    /// </summary>
    public partial class FileFindForm : Form
    {
    }
}

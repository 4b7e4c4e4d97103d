using QuasaNex.Domain.Items.Media;
using QuasaNex.Forms.CommonForms;

namespace QuasaNex.Forms
{
    /// <summary>The text content extracted from a file of a document (the cards' "view the text content" item).</summary>
    public partial class FileInfoForm : TextView
    {
        public FileInfoForm(MediaRow media)
            : base("Текстовое содержимое файла " + media?.DisplayFileName,
                   string.IsNullOrEmpty(media?.InnerText) ? "Текстовое содержимое файла не извлечено." : media.InnerText.Replace("\r\n", "\n").Replace("\n", "\r\n")) { }
    }
}

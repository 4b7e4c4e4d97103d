using System.ComponentModel.DataAnnotations;

namespace QuasaNex.Domain.Items.Dossier
{
    /// <summary>
    /// Тип электронного документа
    /// </summary>
    public enum ScanDocumentType
    {
        /// <summary>
        /// Сканкопия
        /// </summary>
        [Display(Name = "Cканкопия")]
        ScanDocument = 0,

        /// <summary>
        /// Файл с диска
        /// </summary>
        [Display(Name = "Документ с диска")]
        DiscDocument = 1,

        /// <summary>
        /// Астрал ЭДО
        /// </summary>
        [Display(Name = "Астрал ЭДО")]
        AstralEdo = 2,

        /// <summary>
        /// Такском.Файлер
        /// </summary>
        [Display(Name = "Такском.Файлер")]
        TaxcomFiler = 3,

        /// <summary>
        /// Докробот
        /// </summary>
        [Display(Name = "Докробот")]
        DocRobot = 4,

        /// <summary>
        /// Эдисофт
        /// </summary>
        [Display(Name = "Эдисофт")]
        Edisoft = 5,

        /// <summary>
        /// СберКорус
        /// </summary>
        [Display(Name = "СберКорус")]
        SberCorus = 6,

        /// <summary>
        /// Диадок
        /// </summary>
        [Display(Name = "Диадок")]
        Diadoc = 7,

        /// <summary>
        /// Saby Docs
        /// </summary>
        [Display(Name = "Saby Docs")]
        SabyDoc = 8,

        /// <summary>
        /// ЛК ЦБ
        /// </summary>
        [Display(Name = "ЛК ЦБ")]
        PrivateOffice = 9,

        /// <summary>
        /// Не определен
        /// </summary>
        [Display(Name = "Не определен")]
        None = -1
    }
}

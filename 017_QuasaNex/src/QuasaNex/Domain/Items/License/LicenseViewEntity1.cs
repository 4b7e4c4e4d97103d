using System;

namespace QuasaNex.Domain.Items.License
{
    /// <summary>
    /// Лицензия
    /// </summary>
    public class LicenseViewEntity1
    {
        /// <summary>
        /// Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Имя файла с лицензией
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Дата окончания срока действия
        /// </summary>
        public DateTime ExpireDate { get; set; }

        /// <summary>
        /// Наличие ключа
        /// </summary>
        public bool IsKey { get; set; }

        /// <summary>
        /// Наличие Диадок
        /// </summary>
        public bool IsDiadoc { get; set; }

        /// <summary>
        /// Наличие СБИС
        /// </summary>
        public bool IsSbis { get; set; }

        /// <summary>
        /// Количество загружаемых документов(Диадок+СБИС)
        /// </summary>
        public int MaxDocumentCount { get; set; }

        /// <summary>
        /// Количество предварительно загружаемых документов(Диадок+СБИС)
        /// </summary>
        public int MaxPriorDocumentCount { get; set; }

        /// <summary>
        /// Inner Key
        /// </summary>
        public string InnerKey { get; set; }

        /// <summary>
        /// Display
        /// </summary>
        public string Display { get; set; }

        /// <summary>
        /// IsActive
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Текущий статус
        /// </summary>
        public string Status
        {
            get
            {
                // Status is derived only from IsActive; ExpireDate is not consulted here.
                if (!IsActive) return "Срок действия истек";
                return "Активна";
            }
        }
    }
}

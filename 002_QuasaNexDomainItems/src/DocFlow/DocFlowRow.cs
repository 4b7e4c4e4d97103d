using System;
using QuasaNex.Domain.Items.Media;

namespace QuasaNex.Domain.Items.DocFlow
{
    public class DocFlowRow
    {
        /// <summary>
        /// ListMedia starts as an empty MediaList so derived rows can add media without a null
        /// check; other reference fields start null.
        /// </summary>
        public DocFlowRow()
        {
            ListMedia = new();
        }

        public MediaList ListMedia { get; set; } // список Media

        public int? OrganizationId { get; set; } // организация
        public int? CounteragentId { get; set; } // контрагент
        /// <summary>
        /// Not nullable, so an unset load date reads as DateTime.MinValue, not null.
        /// </summary>
        public DateTime LoadDate { get; set; } // дата время загрузки
        public int? LoadUserId { get; set; } // пользователь загрузки
        public short FlowType { get; set; } // тип маршрута
        public string Scheme { get; set; } // пусть к папке документа, начиная от очки загрузки RootFolder
        public bool IsArchive { get; set; } // признак процедуры "Долгого хранения"
        public string StorageReason { get; set; } // причина "Долгого хранения"
        public DateTime? StorageDate { get; set; } // дата начала "Долгого хранения"
        public bool HasMRPoA { get; set; } // наличие доверенности
        public int? DocTypeGenId { get; set; } // тип для обобщённого представления
        public int? UserId { get; set; } // Идентифиатор сотрудника, которрый загрузил или создал документ 
        /// <summary>
        /// Nullable, so null is a third state besides true and false.
        /// </summary>
        public bool? IsModificated { get; set; } // признак, что документ создан системой (Диадок или вручную) или что-то изменено
    }
}

using QuasaNex.Domain.Items.Media;
using System;

namespace QuasaNex.Domain.Items.DocFlow
{
    public class DocFlowBriefData
    {
        public long DocFlowId { get; set; } // идентификатор маршрута
        public string DocName { get; set; } // имя документа
        public DateTime? Docdate { get; set; } // дата
        public FlowType Flowtype { get; set; } // тип маршрута        
        public int? OrgId { get; set; }  // Id организации
        public int? CounteragentId { get; set; }  // Id контрагента
        public DateTime? DocFlowDate { get; set; }  // Дата последнего действия в маршруте из таблицы [DocFlow]

        public DocFlowBriefData()
        {
        }
    }

    public class DocFlowBriefDataExp : DocFlowBriefData
    { 
        public int? DocTypeId { get; set; } // тип документа DIADOC или Сканирование
        public string Knd { get; set; } // КНД документа (специфичен только для ФНС)
        public int? DepartamentId { get; set; } // Id департамента
        public string DepartamentName { get; set; } // имя департамента
        public string CounterAgentName { get; set; } // имя контрагента
        public string DocTypeName { get; set; } // имя типа документа типа документа

    }

    public class BriefDocView  // Краткие данные по документам для Диалога выбора маршрутов
    {
        public long DocFlowId { get; set; }   //Идентификатор маршрута
        public string DocName { get; set; }   //Наименование Документа
        FlowType docFlowType;
        /// <summary>
        /// Setting DocFlowType also sets DocFlowTypeName. SbisFlow, DiadocFlow, KiasFlow and
        /// ScanFlow get their own captions, and any other FlowType gets the generic one.
        /// </summary>
        public FlowType DocFlowType //Тип (ID) Маршрута Документа 
        {
            get => docFlowType;
            set
            {
                docFlowType = value;
                DocFlowTypeName = value switch
                {
                    FlowType.SbisFlow => "Saby doc",
                    FlowType.DiadocFlow => "Диадок",
                    FlowType.KiasFlow => "Документ КИАС",
                    FlowType.ScanFlow => "Документ с диска",
                    _ => "Документ"
                };
            }
        }
        /// <summary>
        /// Public setter: a value assigned after DocFlowType replaces the mapped caption. If
        /// DocFlowType is never set, this stays null, since the mapping runs only in that setter.
        /// </summary>
        public string DocFlowTypeName { get; set; } //Имя Типа Документа 
        public bool Checked { get; set; }  //Выбран в списке, для расчетов на клиенте 
        public DateTime? SignValidDate { get; set; }  //Дата подписи на клиенте
        public string CounteragentName { get; set; }  //Контрагент на клиенте 
    }
}

using System.Collections.Generic;

namespace QuasaNex.Domain.Items.Sbis
{
    /// <summary>
    /// Display row. Dates, the sum and the statuses are ready-made strings, so comparing them is
    /// textual, not by date or amount.
    /// </summary>
    public class SbisView
    {
        #region свойства
        /// <summary>
        /// Идентификатор цепочки, в которой входит этот документ (у всех документов одной цепочки один и тот же ID)
        /// </summary>
        public long FlowId { get; set; }
        
        public string Type { get; set; }
        
        public string DocumentName { get; set; }
        
        public string DocumentNumber { get; set; }
        
        public string DocumentDate { get; set; }
        
        public string DocumentSum { get; set; }
        
        public string Organization { get; set; }
        
        public string CounterAgent { get; set; }
        
        /// <summary>
        /// There is no initializer, so this may be null. FileCount is set on its own, not counted
        /// from this list.
        /// </summary>
        public List<long> MediaIdList { get; set; }
        
        public int FileCount { get; set; }
        
        public string LoadDate { get; set; }
        
        public string PathUrl { get; set; }
        
        public string StateName { get; set; }

        // Направление документов rus
        public string DirectionRus { get; set; }

        // Функция документов
        public string Function { get; set; }
        /// <summary>
        /// Отображаемая дата/время
        /// </summary>
        public string DocumentSendDate { get; set; }

        /// <summary>
        /// У документа есть описание во вложении: описание есть, если счет РФ/продолжения, УПД, иначе - нет
        /// </summary>
        public bool ExistsInnerText { get; set; }

        /// <summary>
        /// Документооборот окончен
        /// </summary>
        public bool IsFlowFinished { get; set; }

        /// <summary>
        /// Последний статус в потоке документа
        /// </summary>
        public string DocumentLastStamp { get; set; }

        /// <summary>
        /// ID документа в СБИС
        /// </summary>
        public string SbisDocId { get; set; }

        /// <summary>
        /// Признак того, что документ в СБИС Архив
        /// </summary>
        public bool IsArchive { get; set; }

        /// <summary>
        /// Причина отправки в СБИС Архив
        /// </summary>
        public string StorageReason { get; set; }
        
        public string Comment { get; set; }
        
        public string Department { get; set; }
        public bool HasM4D { get; set; }
        #endregion
    }
}

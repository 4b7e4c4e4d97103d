using System;
using System.Collections.Generic;
using QuasaNex.Domain.Items.Dossier;
using QuasaNex.Domain.Items.Media;
using QuasaNex.Domain.Items.Nomenclature;

namespace QuasaNex.Domain.Items.FindFile
{
    /// <summary>
    /// A plain List of FindFileRow for found files. It adds no members, so null items and
    /// duplicates go in unchecked.
    /// </summary>
    public class FoundFileListxxx : List<FindFileRow> // список найденных файлов
    {
        public FoundFileListxxx() {}
    }

    /// <summary>
    /// Criteria for one file search across scanned, Diadoc, tax service, Sbis and Kias documents.
    /// The fields marked so skip filtering when they are 0 or null, so an id of 0 can never be
    /// searched for. Paired Begin/End and Start/End dates each bound one period, and nothing here
    /// checks that the start is not after the end. SearchAll is a value tuple: to change a flag,
    /// assign a whole new tuple, because a member of the tuple returned by the property cannot be
    /// set in place.
    /// </summary>
    public class Search // критерии поиска файла
    {
        // путь к файлы на диске (локальный поиск) 
        public string DossierName { get; set; } // имя папки = имени файла без расширения - фильтруется: равенство строки или по префиксам в цепочке "_"? - полнтекстовый поиск по folder в индексе.  
        // дата документа   
        public DateTime? DocDate { get; set; }  // -- if null don't filtering
        // комментарий
        public string DossierNote { get; set; }
        // организация
        public int ScanOrganizationId { get; set; }
        // контрагент
        public int ScanCounteragentId { get; set; }    // -- if 0 don't filtering
        // дата документа на сканировании
        public DateTime? ScanDocDate { get; set; }
        // конечная дата документа на сканировании
        public DateTime? ScanDocEndDate { get; set; }
        // тип документа
        public List<int> ScanTypesList { get; set; }  // -- if null don't filtering
        // идентификатор тегов
        public List<long> DocTagList { get; set; }  
        // Scan_type of Document Type
        public ScanDocumentType LocalDocType { get; set; }
        // номер документа на сканировании
        public string ScanDocNum { get; set; }
        // направление документа на сканировании
        public DocDirection ScanDocDirection { get; set; }
        // имя файла в таблице INDEX
        public string MediaFileName { get; set; }
        // ищем по innertext (в таблице index)
        public string MediaInnerText { get; set; }
        // где ищем innertext
        public FileTextSearchType MediaInnerTextType { get; set; }
        // дата загрузки
        public DateTime? LoadDate { get; set; }
        // Внешние документы (фин)
        public List<string> DiadocTypesList { get; set; } // -- if null don't filtering
        // Внешние документы (имя = папка на диске - длпя внешних документов)
        public string DiadocName { get; set; }
        // организация DIADOC
        public int OrganizationId { get; set; } // -- if 0 don't filtering
        // контрагент DIADOC
        public int CounteragentId { get; set; } // -- if 0 don't filtering
        // номер документа на диадок
        public string DiadocDocNum { get; set; } // as Folder
        // дата документа на диадок
        public DateTime? DiadocDocDate { get; set; }
        // конечная дата документа на диадок
        public DateTime? DiadocDocEndDate { get; set; }
        // дата завершения маршрута на диадок
        public DateTime? FlowFinishDate { get; set; }
        // конечная дата завершения маршрута на диадок
        public DateTime? FlowFinishEndDate { get; set; }
        // входящий или исходящий
        public DocDirection DiadocDocDirection { get; set; }
        // комментарий
        public string DiadocComment { get; set; }
        // КНД документа из ФНС, если маршрут с ФНС
        public string Knd { get; set; }
        // дата документа, если маршрут с ФНС
        public DateTime? FnsDate { get; set; }
        // организация, проверяющая документ из ФНС 
        // (возможно этого реквизита уже нет, так как текст документа очень разный, но со временем можно корректировать)
        public int FnsCompieler { get; set; }
       
        // список видов маршурта, по которым нужно искать документы
        public List<DocFlowKind> KindDocFlow { get; set; }
        // несколько паметров конфигурации
        public (bool Ext, bool FNS, bool Sbis, bool TaxCom, bool Kias) SearchAll { get; set; } // Внешний документы (Диадок, ФНС, Сбис, Такскомм, КИАС)

        // справочник типов
        public Dictionary<string, string> DiadocDocTypes { get; set; }
        // список внутренних типов документов, на самом деле внешних 
        public List<string> SbisTypesList { get; set; }
        // папка для Sbis
        public string SbisName { get; set; }
        // организация Sbis
        public int SbisOrganizationId { get; set; } // -- if 0 don't filtering
        // контрагент Sbis
        public int SbisCounteragentId { get; set; } // -- if 0 don't filtering
        // номер документа Sbis
        public string SbisDocNum { get; set; }  // as Folder
        // дата документа Sbis
        public DateTime? SbisDocDate { get; set; }
        // конечная дата документа Sbis
        public DateTime? SbisDocEndDate { get; set; }
        // дата завершения маршрута Sbis
        public DateTime? SbisFlowFinishDate { get; set; }
        // конечная дата завершения маршрута Sbis
        public DateTime? SbisFlowFinishEndDate { get; set; }
        // входящий или исходящий
        public DocDirection SbisDocDirection { get; set; }
        // комментарий
        public string SbisComment { get; set; }
        // Группа ведущихся проектов
        public int GeneralDepId { get; set; }
        // Отдел DIADOC
        public string DiadocDepId { get; set; }
        // Отдел SBIS
        public int SbisDepId { get; set; }
        // Статус документа Диадок
        public string DiadocStatusRus { get; set; }
        // Статус документа Сбис
        public string SbisStatus { get; set; }
        // Вывод информации по маршрутам, завершенным в определенный период времени
        public bool IsFlowEnded { get; set; }
        // Количество дней, которое необходимо прибавить к дате сертификата для определения его закрытия. Положительное или отрицательное число.
        public int DaysBeforeCertificateClosing { get; set; }
        // Необходима ли фильтрация по датам подписей и сертификатов
        public bool NeedCertDateFilter { get; set; }
        // Необходима ли фильтрация по датам действующих подписей
        public bool NeedStrongCertDateFilter { get; set; }
        // Начало периода завершения маршрутов (только по сертификату, по рплной подписи)
        public DateTime? CertificateDateBegin { get; set; }
        // Конец периода завершения маршрутов (только по сертификату, по рплной подписи)
        public DateTime? CertificateDateEnd { get; set; }
        // Серийный номер сертификата последнего правильного рееестра в маршруте
        public string CertificateSerial { get; set; }
        // Список функции
        public string[] DiadocFunction { get; set; }
        // TagValue
        public string TagValue { get; set; }
        // Необходима ли фильтрация по датам усиленных подписей
        public bool NeedRichCertDateFilter { get; set; }
        // Начало периода подписания 1 усиленной подписью
        public DateTime? RichCertDateBegin { get; set; }
        // Конец периода подписания 1 усиленной подписью
        public DateTime? RichCertDateEnd { get; set; }
        // Права на организации
        public int[] OrgsPermission { get; set; }
        // Права на типы документов
        public int[] DocTypesPermission { get; set; }
        // список типов Kias
        public List<int>  KiasTypesList { get; set; }
        // имя папки с файлом
        public string KiasDocName { get; set; }   
        // номер входящего кимас
        public string KiasDocNum { get; set; } 
        // дата входящего кимас
        public DateTime? KiasDocStartDate { get; set; }  
        // дата окончания входящего кимас
        public DateTime? KiasDocEndDate { get; set; }  
        // начальный период кимас подписи
        public DateTime? KiasDocSignStartDate { get; set; }  
        // конечный период кимас подписи
        public DateTime? KiasDocSignEndDate { get; set; }  
        /// <summary>
        /// Only the flow kind list and the two permission arrays get a default. Do not give
        /// ScanTypesList, DiadocTypesList or the other null-means-unfiltered lists one here: an
        /// empty list is no longer null, so the "don't filter" case would be lost.
        /// </summary>
        public Search()
        {
            // Starts empty so callers can Add flow kinds without a null check.
            KindDocFlow = new List<DocFlowKind>();
            // Both permission arrays start empty rather than null, so they can be enumerated
            // straight away; keep them non-null when replacing them.
            OrgsPermission = new int[0];
            DocTypesPermission = new int[0];
        }
    }
}

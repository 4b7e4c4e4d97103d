using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace QuasaNex.Domain.Items.Dossier
{
    public class ScanFlowList : List<ScanFlowRow>
    {
        public ScanFlowList() { }
    }

    /// <summary>
    /// Scanned-document row on top of the common flow fields. Only Name, DocDate, DocNum and
    /// DocTypeId raise PropertyChanged; changes to any other property, inherited ones included, are
    /// not reported to bound views.
    /// </summary>
    public class ScanFlowRow : DocFlow.DocFlowRow, INotifyPropertyChanged
    {
        private int? docType;
        private string docNum;
        private DateTime? docDate;
        private string name;


        public long Id { get; set; }
        public string Name
        {
            get => name;
            set { name = value; NotifyPropertyChanged(nameof(Name)); }
        } // Папка = имя документа
        public string Note { get; set; } // Комментарий
        public DateTime? DocDate
        {
            get => docDate;
            set { docDate = value; NotifyPropertyChanged(nameof(DocDate)); }
        } // дата
        public DateTime? SignDate { get; set; } // дата подписи (из окна просмотра)
        public int FileCount { get; set; } // количество файлов в папке = документе (на диске метаднные в секции Document 3 файла)
        public string FileName { get; set; } // Имя файла в общих таблицах БД
        public string Placement { get; set; } // местоположение - часть пути от RootFolder до имени папки на диске
        public bool IsHaveInnerText { get; set; } // имеется ли innerText
        public byte ScanType { get; set; } 
        public string RootFolder { get; set; }

        public string DocNum
        {
            get => docNum;
            set { docNum = value; NotifyPropertyChanged(nameof(DocNum)); }
        } // номер документа
        public int? DocTypeId
        {
            get => docType;
            set { docType = value; NotifyPropertyChanged(nameof(DocTypeId)); }
        } // тип документа
        public string DocTypeName { get; set; } // имя типа из0 справочника
        public ScanDocumentDirection Direction { get; set; }  // Направление документа
        public bool Verification { get; set; } // признак проверочного маршрута
        public int? DepartamentId { get; set; } // Id департамента
        public string DepartamentName { get; set; } // имя департамента
        public string DocFunction { get; set; } // функция документа

        public DocInfo.Org Sender { get; set; }  // отправитель документа
        public DocInfo.Org Reciever { get; set; }  // получатель документа

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Setters pass the name with nameof, so the CallerMemberName default applies only to a
        /// call without an argument. The event fires on every set, even when the value is
        /// unchanged.
        /// </summary>
        void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

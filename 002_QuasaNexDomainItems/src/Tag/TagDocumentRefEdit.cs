using System;
using System.ComponentModel;
using QuasaNex.Domain.Items.Tag.Enums;

namespace QuasaNex.Domain.Items.Tag
{
    /// <summary>
    /// A tag of the tag reference (name and value type) being viewed or edited.
    /// </summary>
    public class TagDocumentRefEdit
    {
        public long Id { get; set; }
        public string TagName { get; set; }
        public TagType TagType { get; set; }
        public bool IsSystem { get; set; }
    }

    /// <summary>
    /// A tag set on a document, with its value in the field of the tag's type. A change of the tag's
    /// type is reported, so the edit form can show the editor for that type.
    /// </summary>
    public class TagRelDocumentEdit : INotifyPropertyChanged
    {
        private TagType _typeOfTag;
        public event PropertyChangedEventHandler PropertyChanged;
        public long Id { get; set; }
        public long DocFlowId { get; set; }
        public long TagDocumentId { get; set; }
        public string TagName { get; set; }
        public TagType TypeOfTag
        {
            get => _typeOfTag;
            set { _typeOfTag = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(TypeOfTag))); }
        }
        public string TagValue { get; set; }
        public decimal? TagDecimalValue { get; set; }
        public DateTime? TagTimestampValue { get; set; }
    }
}

namespace RalleRo.Data.Factories.FactArchive
{
    /// <summary> Класс информации об уничтожаемом документе </summary>
    public class AnnihilDocInfo
    {
        /// <summary> Идентификатор элемента </summary>
        public long Id { get; set; }
        /// <summary> Наименование документа </summary>
        public string DocName { get; set; }
        /// <summary> Номер документа </summary>
        public string DocNumber { get; set; }
        /// <summary> Дата документа </summary>
        public string DocDate { get; set; }
        /// <summary> Поток ЭДО </summary>
        public QuasaNex.Domain.Items.DocFlow.FlowType FlowType { get; set; }
    }
}

namespace RalleRo.Data
{
    /// <summary>
    /// Diadoc document type: its code name and its display title.
    /// </summary>
    public class DocTypesDiadoc
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
    }
}

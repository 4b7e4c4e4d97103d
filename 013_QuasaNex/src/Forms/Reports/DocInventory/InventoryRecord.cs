namespace QuasaNex.Forms.Reports.DocInventory
{
    /// <summary>One line of the document inventory: what is described (Act), its value, the check result and the file's role.</summary>
    public class InventoryRecord
    {
        public string Act { get; set; }
        public string ActObject { get; set; }
        public string Result { get; set; }
        public FileKind Kind { get; set; }
    }
}

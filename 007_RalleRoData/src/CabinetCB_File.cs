/*
 * A file row under a DocFlow_CabinetCB record, optionally tied to a CabinetCB_Receipt through
 * Receipts_Id. It holds the file's string id, name, description, size, a signed-file string,
 * nullable encrypted and decrypted flags and an optional parent file id, which is a string like
 * Id_File.
 */
namespace RalleRo.Data
{
    public class CabinetCB_File
    {
        public long Id { get; set; }
        public long CabinetCB_Id { get; set; }
        public long? Receipts_Id { get; set; }
        public string Id_File { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool? Encrypted { get; set; }
        public string SignedFile { get; set; }
        public long? Size { get; set; }
        public bool? Decrypted { get; set; }
        public string Parent_Id_File { get; set; }

        public virtual CabinetCB_Receipt CabinetCB_Receipts { get; set; }
        public virtual DocFlow_CabinetCB DocFlow_CabinetCB { get; set; }
    }
}

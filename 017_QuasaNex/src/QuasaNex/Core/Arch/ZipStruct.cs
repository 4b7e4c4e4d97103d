/*
 * Plain holder for an item's short name, full name and bytes.
 */
namespace QuasaNex.Core.Arch
{
    public class ZipStruct
    {
        public string Name { get; set; }
        public string FullName { get; set; }
        public byte[] Bytes { get; set; }
    }
}

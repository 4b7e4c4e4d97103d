/*
 * Holds a department's display name and string identifier.
 */
namespace QuasaNex.MainTreeViewer
{
    public class Department
    {
        public string Name { get; set; }
        public string Id { get; set; }
    }
}

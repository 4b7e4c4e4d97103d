/*
 * A stored task row: a name and a TaskXml string.
 */
namespace RalleRo.Data
{
    public class BackgroundTask
    {
        public int Id { get; set; }
        public string TaskName { get; set; }
        public string TaskXml { get; set; }
    }
}

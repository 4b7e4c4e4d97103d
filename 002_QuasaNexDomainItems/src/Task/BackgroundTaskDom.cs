namespace QuasaNex.Domain.Items.Task
{
    /// <summary>
    /// A scheduled background task: its name and its settings as XML.
    /// </summary>
    public class BackgroundTaskDom
    {
        public int Id { get; set; }
        public string TaskName { get; set; }
        public string TaskXml { get; set; }
    }
}

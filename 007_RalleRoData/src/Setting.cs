/*
 * Flat key, value and display name strings, with no numeric id.
 */
namespace RalleRo.Data
{
    public class Setting
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public string DisplayName { get; set; }
    }
}

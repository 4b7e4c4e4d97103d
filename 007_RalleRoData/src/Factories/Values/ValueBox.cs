/*
 * Holds one keyed value with the same five fields as the Values entity, but without its child
 * collection.
 */
namespace RalleRo.Data.Factories.Values
{
    public class ValueBox
    {
        public ValueBox()
        {
            Id = -1;
            KeyName = null;
            Value = null;
            ParentId = null;
            Note = null;
        }

        /// <summary>
        /// The parameters share the property names, so the this. prefix is what sends each
        /// assignment to the property; without it, each line would copy a parameter onto itself.
        /// Omitted arguments give Id -1, a null ParentId and an empty Note, while the parameterless
        /// constructor leaves Note null.
        /// </summary>
        public ValueBox(string KeyName, string Value, int Id = -1, int? ParentId = null, string Note = "")
        {
            this.Id = Id;
            this.KeyName = KeyName;
            this.Value = Value;
            this.ParentId = ParentId;
            this.Note = Note;
        }

        public int Id { get; set; }

        public int? ParentId { get; set; }

        public string KeyName { get; set; }

        public string Value { get; set; }

        public string Note { get; set; }
    }
}

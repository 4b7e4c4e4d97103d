/*
 * Four plain row shapes in two pairs with identical members. The definition pair carries a
 * nullable version and a byte array, and the diagrams pair carries database, name, id, owner and
 * owner id. None has a constructor, so definition stays null until assigned.
 */
namespace RalleRo.Data
{
    using System;
    
    public class sp_helpdiagramdefinition1_Result
    {
        public Nullable<int> version { get; set; }
        public byte[] definition { get; set; }
    }
    
    public class sp_helpdiagramdefinition_Result
    {
        public Nullable<int> version { get; set; }
        public byte[] definition { get; set; }
    }
    
    public class sp_helpdiagrams1_Result
    {
        public string Database { get; set; }
        public string Name { get; set; }
        public int ID { get; set; }
        public string Owner { get; set; }
        public int OwnerID { get; set; }
    }
    
    public class sp_helpdiagrams_Result
    {
        public string Database { get; set; }
        public string Name { get; set; }
        public int ID { get; set; }
        public string Owner { get; set; }
        public int OwnerID { get; set; }
    }
}

/*
 * Flat lookup row with no navigation; FnsRange is nullable, so it has three states.
 */
namespace RalleRo.Data
{
    using System;
    
    public class NsiKnd
    {
        public int Id { get; set; }
        public string Knd { get; set; }
        public string Description { get; set; }
        public Nullable<bool> FnsRange { get; set; }
    }
}

/*
 * Flat row of version strings, a nullable load date and a nullable ACTUAL flag, with no Id
 * property.
 */
namespace RalleRo.Data
{
    using System;
    
    public class Version
    {
        public string VERSION_NUMBER { get; set; }
        public string PREVIOUS_VERSION { get; set; }
        public string TYPE { get; set; }
        public Nullable<System.DateTime> LOAD_DATE { get; set; }
        public Nullable<bool> ACTUAL { get; set; }
    }
}

/*
 * Keeps one static, settable list of Elapsing records for the whole process, created empty in the
 * static constructor. Each Elapsing holds a label, a start time, a counter and an empty
 * string-to-string map.
 */
using System;
using System.Collections.Generic;

namespace QuasaNex.Core.Classes
{
    public static class WatchFact
    {
    
        static WatchFact()
        {
            if (Elapsings == null)
            {
                Elapsings = new List<Elapsing>();
            }
        }

        public static List<Elapsing> Elapsings { get; set; }
    }

    public class Elapsing
    {
        public Elapsing()
        {
            ElapsePoint = new Dictionary<string, string>();
        }

        public string Info { get; set; }
        public DateTime Start { get; set; }
        public int Count { get; set; }
        public Dictionary<string, string> ElapsePoint { get; set; }
    }
}

/*
 * Parses pipe-delimited text into records: each newline-separated line becomes one B2tStruct whose
 * thirteen string properties take the line's fields in declared order, from File at index 0 to
 * Owner at index 12.
 */
using System.Collections.Generic;
using System.Linq;

namespace QuasaNex.Core.Classes
{
    public class B2tStruct
    {
        public string File { get; set; }
        public string FileExtention { get; set; }
        public string DateLoad { get; set; }
        public string FileSize { get; set; }
        public string Knd { get; set; }
        public string ShortNote { get; set; }
        public string FullNote { get; set; }
        public string Period { get; set; }
        public string Inn { get; set; }
        public string Kpp { get; set; }
        public string Year { get; set; }
        public string Month { get; set; }
        public string Owner { get; set; }

        public static List<B2tStruct> GetB2tStructList(string input)
        {
            var result = new List<B2tStruct>();
            // Every segment produces a record, so a trailing newline or blank line yields one with
            // File empty and the rest null; with CRLF input each line's last field keeps its '\r';
            // null input throws.
            foreach (var line in input.Split('\n'))
            {
                var vals = line.Split('|');
                // ElementAtOrDefault leaves properties null when a line has fewer than thirteen
                // fields, and fields past index 12 are ignored.
                var obj = new B2tStruct
                {
                    File = vals.ElementAtOrDefault(0),
                    FileExtention = vals.ElementAtOrDefault(1),
                    DateLoad = vals.ElementAtOrDefault(2),
                    FileSize = vals.ElementAtOrDefault(3),
                    Knd = vals.ElementAtOrDefault(4),
                    ShortNote = vals.ElementAtOrDefault(5),
                    FullNote = vals.ElementAtOrDefault(6),
                    Period = vals.ElementAtOrDefault(7),
                    Inn = vals.ElementAtOrDefault(8),
                    Kpp = vals.ElementAtOrDefault(9),
                    Year = vals.ElementAtOrDefault(10),
                    Month = vals.ElementAtOrDefault(11),
                    Owner = vals.ElementAtOrDefault(12)
                };
                result.Add(obj);
            }

            return result;
        }
    }
}

/*
 * Defines view shapes for FNS flows. FnsView lists a flow's folder, short folder, type, parties,
 * media ids, KND code and text info. FnsMediaView describes one media file with its content type
 * and inner text.
 */
using System;
using System.Collections.Generic;

namespace QuasaNex.Domain.Items.Fns
{
	public class FnsView
	{
		public long FlowId { get; set; }
		public string Folder { get; set; }
		public string FolderShort { get; set; }
		public string Type { get; set; }
		public string FileName { get; set; }
		public string FnsFlowName { get; set; }
		public string Organization { get; set; }
        public string CounterAgent { get; set; }
        /// <summary>
        /// MediaIdList holds int ids and starts null. FileCount is a separate field and is not
        /// derived from the list.
        /// </summary>
        public List<int> MediaIdList { get; set; }
        public int FileCount { get; set; }
        public string LoadDate { get; set; }
        public string Knd { get; set; }
        public string TextInfo { get; set; }
        public FnsView()
        {
        }
    }


    public class FnsMediaView
    {
        public int MediaId { get; set; }
        public string FileName { get; set; }
        public string ContentType { get; set; }
        /// <summary>
        /// InnerText has no initializer and stays null until a caller assigns it.
        /// </summary>
        public string InnerText { get; set; }
        public FnsMediaView()
        {
        }
    }



}

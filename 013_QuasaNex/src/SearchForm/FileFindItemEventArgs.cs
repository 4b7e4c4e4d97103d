using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QuasaNex.SearchForm
{
    /// <summary>
    /// Параметры события с выбранными документами
    /// </summary>
    public class FileFindItemEventArgs : EventArgs
    {
        /// <summary>
        /// Id документов
        /// </summary>
        public List<long> DocFlowIds
        {
            // Ids of the documents picked in the search window; the list may be null or empty, so
            // consumers should check it before use.
            get;
            set;
        }

        /// <summary>
        /// Результат диалога
        /// </summary>
        public DialogResult Result
        {
            // Result of the dialog; DocFlowIds is meaningful only when this says the selection was
            // accepted.
            get;
            set;
        }
    }
}

/*
 * Adds a FlowId to the DocFlowRow base in this part of a partial class.
 */
using QuasaNex.Domain.Items.DocFlow;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace QuasaNex.Domain.Items.Fns
{
    public partial class ExternRow : Items.DocFlow.DocFlowRow
    {
        public long FlowId { get; set; }
    }
}

/*
 * Detaches and reattaches a WinForms BindingSource around data changes. UnbindBindingSource
 * silences list events, suspends binding and commits or cancels the current edit.
 * RebindBindingSource later restores events, resumes binding and refreshes bound controls, so the
 * two are used as a pair.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace QuasaNex.Core.Helpers
{
	public static class BindingHelper
	{
		public static void UnbindBindingSource(BindingSource source, bool cancel, bool isRoot)
		{
			IEditableObject cur = null;
			// The current item is captured before DataSource may be cleared, since it cannot be
			// reached afterwards.
			if (source.DataSource != null && source.Position > -1)
				cur = source.Current as IEditableObject;
			source.RaiseListChangedEvents = false;
			source.SuspendBinding();
			if (isRoot)
				source.DataSource = null;
			if (cur != null)
			{
				if (cancel)
					cur.CancelEdit();
				else
					cur.EndEdit();
			}
		}

		public static void RebindBindingSource(BindingSource source, object data)
		{
			RebindBindingSource(source, data, false);
		}

		public static void RebindBindingSource(BindingSource source, object data, bool metadataChanged)
		{
			//если необходимо установим DataSource
			if (data != null)
				source.DataSource = data;
			//обов-ляем свойства в BindingSource
			source.RaiseListChangedEvents = true;
			source.ResumeBinding();
			source.ResetBindings(metadataChanged);
		}
	}
}

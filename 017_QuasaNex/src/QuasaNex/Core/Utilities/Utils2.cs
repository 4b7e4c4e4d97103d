/*
 * Removes every handler from a named event on an object by reflection. The private GetEventField
 * walks from the runtime type up through each base type. It looks first for a delegate-typed field
 * with the event's name, then for a field named "EVENT_" plus the upper-cased name.
 * ClearEventInvocations sets the field found to null, and does nothing when none is found.
 */
using System;
using System.Reflection;

namespace QuasaNex.Core.Utilities
{
    public static class Utils2
    {
        public static void ClearEventInvocations(this object obj, string eventName)
        {
            var fi = GetEventField(obj.GetType(), eventName);
            if (fi == null) return;
            fi.SetValue(obj, null);
        }

        private static FieldInfo GetEventField(this Type type, string eventName)
        {
            FieldInfo field = null;
            while (type != null)
            {
                /* Find events defined as field */
                field = type.GetField(eventName, BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic);
                // A field with the event's name that is not a delegate does not count as a match,
                // and the search falls through to the EVENT_ lookup.
                if (field != null && (field.FieldType == typeof(MulticastDelegate) || field.FieldType.IsSubclassOf(typeof(MulticastDelegate))))
                    break;

                /* Find events defined as property { add; remove; } */
                field = type.GetField("EVENT_" + eventName.ToUpper(), BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic);
                if (field != null) break;
                type = type.BaseType;
            }

            return field;
        }
    }
}

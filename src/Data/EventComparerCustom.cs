/*
 * Compare goes through the sort fields in order, and the first field that differs decides the
 * result. GetValue reads a field either from the event's own properties or from its Sort
 * dictionary. CompareValues orders the two values, with nulls first and strings by the current
 * culture. IsEventField names the fields that GetValue reads from the event itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DayPilot.Web.Mvc.Data
{
    /// <summary>
    /// Orders events by the fields of a sort expression; events that tie on all of them (or when
    /// there are none) go by start, the longer one first.
    /// </summary>
    internal class EventComparerCustom : IComparer<Event>
    {
        private readonly List<SortField> _fields;

        internal EventComparerCustom(List<SortField> directions)
        {
            // A null list gives an empty one, so only the start/end fallback orders events.
            _fields = directions ?? new List<SortField>();
        }

        public int Compare(Event a, Event b)
        {
            foreach (var field in _fields)
            {
                int result = CompareValues(GetValue(a, field.Field), GetValue(b, field.Field));
                if (result != 0)
                {
                    // Descending reverses only this field's result. The start/end fallback below
                    // always stays ascending.
                    return field.Descending ? -result : result;
                }
            }
            int start = a.Start.CompareTo(b.Start);
            if (start != 0)
            {
                return start;
            }
            // The arguments are swapped so that the later end sorts first. With both starting at
            // 9:00 and a ending at 10:00, b at 11:00, this returns 1, putting b first.
            return b.End.CompareTo(a.End);
        }

        /// <summary>
        /// These are the same names that GetValue reads from the event, matched without regard to
        /// case. EventDataLoader reads every other sort field from the data item into Sort.
        /// </summary>
        internal static bool IsEventField(string field)
        {
            switch (field.ToLowerInvariant())
            {
                case "id":
                case "text":
                case "start":
                case "end":
                case "resource":
                case "allday":
                    return true;
            }
            return false;
        }

        private static object GetValue(Event e, string field)
        {
            switch (field.ToLowerInvariant())
            {
                case "id":
                    return e.Id;
                case "text":
                    return e.Text;
                case "start":
                    return e.Start;
                case "end":
                    return e.End;
                case "resource":
                    return e.ResourceId;
                case "allday":
                    return e.AllDay;
            }
            // Any other name is looked up in Sort with its exact case. A missing key, or a null
            // Sort, gives null.
            var sort = e.Sort as IDictionary;
            return sort == null ? null : sort[field];
        }

        private static int CompareValues(object a, object b)
        {
            if (a == null || b == null)
            {
                // A null sorts before any value, and two nulls are equal. For example, a=null and
                // b=5 gives -1.
                return a == null ? (b == null ? 0 : -1) : 1;
            }
            // If either value is a string, both are compared as text, so 10 and "9" compare as
            // "10" against "9", and "10" comes first.
            if (a is string || b is string)
            {
                return String.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCulture);
            }
            // Comparer.Default relies on IComparable. Values of unlike types, such as an int and a
            // DateTime, make it throw ArgumentException.
            return Comparer.Default.Compare(a, b);
        }
    }
}

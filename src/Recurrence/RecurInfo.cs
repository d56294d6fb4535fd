using System;
using System.Globalization;

namespace DayPilot.Web.Mvc.Recurrence
{
    /// <summary>
    /// What an event's recurrence text says about it: nothing (None), a master with a rule
    /// (a RecurEvent) or a deleted or modified occurrence of a master (a RecurEx).
    /// </summary>
    internal class RecurInfo
    {
        internal RecurType Type { get; set; }
        internal string Id { get; set; }
        internal DateTime Start { get; set; }
        internal DateTime End { get; set; }
        internal object Tag { get; set; }

        internal static RecurInfo Parse(string recurrence, string id, DateTime start, DateTime end, object tag)
        {
            RecurInfo result;
            if (String.IsNullOrEmpty(recurrence))
            {
                result = new RecurInfo();
                result.Type = RecurType.None;
            }
            else
            {
                var parts = RecurrenceRule.Split(recurrence);
                if (parts.ContainsKey("EXCEPTION"))
                {
                    var ex = new RecurEx();
                    switch (parts["EXCEPTION"].ToUpperInvariant())
                    {
                        case "DELETED":
                            ex.Type = RecurType.Deleted;
                            break;
                        case "MODIFIED":
                            ex.Type = RecurType.Modified;
                            break;
                        default:
                            throw new FormatException("Invalid recurrence exception: " + recurrence);
                    }
                    if (!parts.ContainsKey("MASTER") || !parts.ContainsKey("START"))
                    {
                        throw new FormatException("A recurrence exception needs MASTER and START: " + recurrence);
                    }
                    ex.MasterId = parts["MASTER"];
                    ex.OccurrenceStart = DateTime.Parse(parts["START"], CultureInfo.InvariantCulture);
                    result = ex;
                }
                else
                {
                    result = RecurEvent.FromRule(RecurrenceRule.Decode(parts), start, end, id, tag);
                }
            }
            result.Id = id;
            result.Start = start;
            result.End = end;
            result.Tag = tag;
            return result;
        }
    }

    /// <summary>
    /// A deleted or modified occurrence of the master MasterId, the one starting at
    /// OccurrenceStart. A modified one carries the changed event as Tag.
    /// </summary>
    internal class RecurEx : RecurInfo
    {
        internal string MasterId { get; set; }
        internal DateTime OccurrenceStart { get; set; }
    }

    internal class Occurrence
    {
        internal Occurrence(DateTime start, DateTime end, string id, bool modified, object tag)
        {
            Start = start;
            End = end;
            Id = id;
            Modified = modified;
            Tag = tag;
        }

        internal DateTime Start { get; private set; }
        internal DateTime End { get; private set; }

        /// <summary>
        /// Null for a generated occurrence, the exception's own id for a modified one.
        /// </summary>
        internal string Id { get; private set; }
        internal bool Modified { get; private set; }
        internal object Tag { get; private set; }
    }
}

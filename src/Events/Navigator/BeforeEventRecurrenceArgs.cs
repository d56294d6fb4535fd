/*
 * Gives recurrence-handling code a navigator event's id, times and wrapped source data item, and
 * receives a RecurrenceRule back through Rule. Id is an alias that returns the same value as
 * Value.
 */
using DayPilot.Web.Mvc.Data;
using DayPilot.Web.Mvc.Recurrence;
using System;

namespace DayPilot.Web.Mvc.Events.Navigator
{
    public class BeforeEventRecurrenceArgs
    {
        internal BeforeEventRecurrenceArgs(object source, DateTime start, DateTime end, string id) {
            Value = id;
            Start = start;
            End = end;
            DataItem = new DataItemWrapper(source);
        }

        public string Value { get; private set; }

        public string Id {
            get {
                return Value;
            }
        }

        public DateTime Start { get; private set; }

        public DateTime End { get; private set; }

        public DataItemWrapper DataItem { get; private set; }

        public RecurrenceRule Rule { get; set; }
    }
}

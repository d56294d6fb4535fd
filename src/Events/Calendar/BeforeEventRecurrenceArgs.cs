/*
 * Copies an event's id, span and text, and wraps its source object, into read-only properties for
 * a handler. Rule is the one writable property, where the handler can assign a recurrence rule for
 * that event.
 */
using System;
using DayPilot.Web.Mvc.Data;
using DayPilot.Web.Mvc.Recurrence;

namespace DayPilot.Web.Mvc.Events.Calendar
{
    public class BeforeEventRecurrenceArgs
    {
        internal BeforeEventRecurrenceArgs(Event e)
        {
            Id = e.Id;
            Start = e.Start;
            End = e.End;
            Text = e.Text;
            DataItem = new DataItemWrapper(e.Source);
        }

        public string Id { get; private set; }
        public DateTime Start { get; private set; }
        public DateTime End { get; private set; }
        public string Text { get; private set; }
        public DataItemWrapper DataItem { get; private set; }
        public RecurrenceRule Rule { get; set; }
    }
}

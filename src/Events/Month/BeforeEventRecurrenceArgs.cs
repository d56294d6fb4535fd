/*
 * Exposes a month-view event's id, times, text and tags to code that decides its recurrence; that
 * code sets the writable Rule. Tag is built from the given field names and a copy of the tag
 * values only when the event has tags, and stays null otherwise.
 */
using DayPilot.Web.Mvc.Data;
using DayPilot.Web.Mvc.Recurrence;
using System;
using System.Collections.Generic;

namespace DayPilot.Web.Mvc.Events.Month
{
    public class BeforeEventRecurrenceArgs
    {

        internal BeforeEventRecurrenceArgs(Event e, string[] tagFields)
        {
            Value = e.Id;
            if (e.Tags != null)
            {
                Tag = new TagCollection(tagFields, new List<string>(e.Tags));
            }
            Start = e.Start;
            End = e.End;
            Text = e.Text;
        }

        public string Value { get; private set; }

        public DateTime Start { get; private set; }

        public DateTime End { get; private set; }

        public string Text { get; private set; }

        public TagCollection Tag { get; private set; }

        public RecurrenceRule Rule { get; set; }

    }
}

/*
 * Carries a read-only copy of one scheduler event's id, times, text, resource and tags, plus a
 * Rule that the handler sets to describe how the event recurs.
 */
using System;
using System.Collections.Generic;
using DayPilot.Web.Mvc.Recurrence;
using DayPilot.Web.Mvc.Data;


using DayPilot.Web.Mvc.Enums;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Scheduler
{
    public class BeforeEventRecurrenceArgs
    {
        internal BeforeEventRecurrenceArgs(Event e, string[] tagFields)
        {
            Id = e.Id;
            // Tag stays null for an event without tags; otherwise the tag values are copied into a
            // new list and paired with the given tag field names.
            if (e.Tags != null)
            {
                Tag = new TagCollection(tagFields, new List<string>(e.Tags));
            }

            Start = e.Start;
            End = e.End;
            Text = e.Text;
            Resource = e.ResourceId;
        }

        [Obsolete("Use Id property instead.")]
        public string Value
        {
            get { return Id; }
        }

        public string Id { get; private set; }
        public DateTime Start { get; private set; }
        public DateTime End { get; private set; }
        public string Resource { get; private set; }
        public string Text { get; private set; }
        public TagCollection Tag { get; private set; }

        /// <summary>
        /// This is the only settable member, and it starts out null.
        /// </summary>
        public RecurrenceRule Rule { get; set; }

                
    }

}

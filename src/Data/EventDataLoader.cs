using System;
using System.Collections;
using System.Collections.Generic;
using DayPilot.Web.Mvc.Recurrence;
using DayPilot.Web.Mvc.Utils;

namespace DayPilot.Web.Mvc.Data
{
    internal class EventDataLoader
    {
        internal static Event ParseDataItem(object dataItem, EventFieldMappings mappings)
        {
            var e = new Event();
            e.Source = dataItem;
            e.Id = PropertyLoader.GetString(dataItem, mappings.IdField, "DataIdField");
            e.Text = PropertyLoader.GetString(dataItem, mappings.TextField, "DataTextField");
            e.Start = PropertyLoader.GetDateTime(dataItem, mappings.StartField, "DataStartField");
            e.End = PropertyLoader.GetDateTime(dataItem, mappings.EndField, "DataEndField");
            if (!string.IsNullOrEmpty(mappings.ResourceField))
            {
                e.ResourceId = PropertyLoader.GetString(dataItem, mappings.ResourceField, "DataResourceField");
            }
            if (!string.IsNullOrEmpty(mappings.AllDayField))
            {
                e.AllDay = PropertyLoader.GetBool(dataItem, mappings.AllDayField, "DataAllDayField");
            }
            if (mappings.TagFields != null)
            {
                e.Tags = new string[mappings.TagFields.Length];
                for (int i = 0; i < e.Tags.Length; i++)
                {
                    e.Tags[i] = PropertyLoader.GetString(dataItem, mappings.TagFields[i], "DataTagFields");
                }
            }
            if (mappings.SortFields != null)
            {
                var sort = new Hashtable();
                foreach (var field in mappings.SortFields.Directions)
                {
                    if (!EventComparerCustom.IsEventField(field.Field))
                    {
                        sort[field.Field] = PropertyLoader.GetValue(dataItem, field.Field, "EventSortExpression");
                    }
                }
                e.Sort = sort;
            }
            return e;
        }

        /// <summary>
        /// Reads the events of the application's data items. Recurring ones (a rule in the
        /// recurrence field, or from ruleOf when no recurrence field is set) are expanded into
        /// their occurrences within visibleStart and visibleEnd, with their exceptions applied.
        /// </summary>
        internal static List<Event> Load(IEnumerable items, EventFieldMappings mappings, Func<Event, RecurrenceRule> ruleOf, DayOfWeek weekStart, DateTime visibleStart, DateTime visibleEnd)
        {
            var recurrenceExceptions = new List<RecurEx>();
            var recurringEvents = new List<RecurEvent>();
            var result = new List<Event>();

            foreach (object o in items)
            {
                Event e = ParseDataItem(o, mappings);
                
                // Without a recurrence field, recurrence can only come from the rule that the
                // BeforeEventRecurrence handler gives.
                if (String.IsNullOrEmpty(mappings.RecurrenceField))
                {
                    RecurrenceRule rule = ruleOf(e);
                    if (rule != null)
                    {
                        recurringEvents.Add(RecurEvent.FromRule(rule, e.Start, e.End, e.Id, e));
                        // Like a master from the recurrence field, it appears only through its
                        // occurrences.
                        continue;
                    }
                }
                else
                {
                    var info = RecurInfo.Parse(PropertyLoader.GetString(o, mappings.RecurrenceField, "DataRecurrenceField"), e.Id, e.Start, e.End, e);
                    switch (info.Type)
                    {
                        case RecurType.Deleted:
                            recurrenceExceptions.Add((RecurEx)info);
                            break;
                        case RecurType.Modified:
                            recurrenceExceptions.Add((RecurEx)info);
                            break;
                        case RecurType.Event:
                            recurringEvents.Add((RecurEvent)info);
                            break;
                    }
                    // Masters and exceptions are not added as plain events. They appear only
                    // through the occurrence expansion below, so a master is not drawn twice.
                    if (info.Type != RecurType.None)
                    {
                        // skip recurring events because they will be handled later
                        continue;
                    }
                }
                result.Add(e);
            }


            // process recurring events and apply the exceptions
            foreach (var rev in recurringEvents)
            {
                // The series uses the configured week start so weekly rules line up with the
                // grid's weeks.
                rev.FirstDayOfWeek = weekStart;
                foreach (var rex in recurrenceExceptions)
                {
                    // Every exception is offered to every series. The pairing of an exception with
                    // its series happens inside AddRecurexSilent.
                    rev.AddRecurexSilent(rex);
                }

                var templateEvent = (Event) rev.Tag;
                
                // Occurrences are generated only up to visibleEnd. Those ending before
                // visibleStart are filtered out below, so only occurrences that touch the visible
                // range are kept.
                foreach (var occ in rev.Occurrences(visibleEnd))
                {
                    Event instance = new Event(occ.Start, occ.End, occ.Id, templateEvent.Text, templateEvent.ResourceId, templateEvent.Tags, templateEvent.ServerTags, templateEvent.AllDay);
                    instance.Source = templateEvent.Source;
                    instance.Sort = templateEvent.Sort;
                    if (occ.Modified)
                    {
                        // A modified occurrence is replaced by the event stored for the exception.
                        // It is still tagged with the master id and marked as recurrent.
                        instance = (Event)occ.Tag;
                    }
                    instance.RecurrentMasterId = templateEvent.Id;
                    instance.Recurrent = true;
                    // The test uses >=, so an occurrence ending exactly at visibleStart is kept.
                    if (instance.End >= visibleStart)
                    {
                        result.Add(instance);
                    }
                }
            }
            return result;
        }
    }
}

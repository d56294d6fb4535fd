/*
 * Expands a master event into occurrences: Starts yields an endless series of start times from the
 * rule, and Occurrences walks it, ends it by the until bound, the rule's count or end date, and
 * replaces or drops the starts that exceptions from AddRecurexSilent match. The exception list is
 * read lazily, so exceptions added before enumeration are the ones that count.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DayPilot.Web.Mvc.Recurrence
{
    /// <summary>
    /// A master event with its rule and the exceptions that belong to it.
    /// </summary>
    internal class RecurEvent : RecurInfo
    {
        private RecurrenceRule _rule;
        private readonly List<RecurEx> _exceptions = new List<RecurEx>();

        /// <summary>
        /// Anchors the weekly series' week grid; FromRule sets Sunday, and with an interval above 1
        /// another value can change which weeks get occurrences.
        /// </summary>
        internal DayOfWeek FirstDayOfWeek { get; set; }

        internal static RecurEvent FromRule(RecurrenceRule rule, DateTime start, DateTime end, string id, object tag)
        {
            var result = new RecurEvent();
            result._rule = rule;
            result.Type = RecurType.Event;
            result.Start = start;
            result.End = end;
            result.Id = id;
            result.Tag = tag;
            result.FirstDayOfWeek = DayOfWeek.Sunday;
            return result;
        }

        /// <summary>
        /// Keeps the exception when it belongs to this master and ignores it otherwise.
        /// </summary>
        internal void AddRecurexSilent(RecurEx rex)
        {
            if (rex.MasterId == Id)
            {
                _exceptions.Add(rex);
            }
        }

        /// <summary>
        /// The occurrences that start before until, in the order of the series, without the
        /// deleted ones and with the modified ones in place of those they replace; a modified one
        /// moved from a later start to before until is listed too.
        /// </summary>
        internal IEnumerable<Occurrence> Occurrences(DateTime until)
        {
            var duration = End - Start;
            int count = 0;
            foreach (var start in Starts())
            {
                bool late = start >= until;
                // A start at or past until ends the series unless a modified exception at this or
                // a later start moved before until; deleted occurrences still count, so daily
                // COUNT=3 with day two deleted yields days one and three.
                if ((late && !_exceptions.Any(e => e.Type == RecurType.Modified && e.OccurrenceStart >= start && e.Start < until)) || (_rule.Count != null && count >= _rule.Count) || (_rule.End != null && start > _rule.End))
                {
                    yield break;
                }
                count++;
                var ex = _exceptions.FirstOrDefault(e => e.OccurrenceStart == start);
                if (ex == null)
                {
                    if (!late)
                    {
                        // A generated occurrence keeps the master's length, End minus Start.
                        yield return new Occurrence(start, start + duration, null, false, null);
                    }
                }
                else if (ex.Type == RecurType.Modified && (!late || ex.Start < until))
                {
                    yield return new Occurrence(ex.Start, ex.End, ex.Id, true, ex.Tag);
                }
            }
        }

        /// <summary>
        /// Endless and in order; only Occurrences ends it. Monthly and yearly add i periods to
        /// Start, so a Jan 31 start gives Feb 28 or 29, then Mar 31.
        /// </summary>
        private IEnumerable<DateTime> Starts()
        {
            switch (_rule.Frequency)
            {
                case RecurrenceFrequency.Daily:
                    for (int i = 0; ; i++)
                    {
                        yield return Start.AddDays((double)i * _rule.Every);
                    }
                case RecurrenceFrequency.Weekly:
                    var days = _rule.Days.Length > 0 ? _rule.Days : new[] { Start.DayOfWeek };
                    var week = Utils.Week.FirstDayOfWeek(Start, FirstDayOfWeek);
                    for (int i = 0; ; i++)
                    {
                        var weekStart = week.AddDays(7.0 * i * _rule.Every);
                        for (int d = 0; d < 7; d++)
                        {
                            var day = weekStart.AddDays(d);
                            // Days before Start.Date are skipped: a Wednesday start with Monday
                            // and Friday every 2 weeks gives Friday, then Monday and Friday two
                            // weeks on.
                            if (days.Contains(day.DayOfWeek) && day >= Start.Date)
                            {
                                yield return day + Start.TimeOfDay;
                            }
                        }
                    }
                case RecurrenceFrequency.Monthly:
                    for (int i = 0; ; i++)
                    {
                        yield return Start.AddMonths(i * _rule.Every);
                    }
                default:
                    for (int i = 0; ; i++)
                    {
                        yield return Start.AddYears(i * _rule.Every);
                    }
            }
        }
    }
}

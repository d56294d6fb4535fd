using System;
using System.Collections.Generic;
using DayPilot.Web.Mvc.Enums;

namespace DayPilot.Web.Mvc.Data
{
    /// <summary>
    /// One column of the calendar: a day, or a resource on a day. It keeps the parts of the timed
    /// events that touch it, laid out side by side where they overlap, and its all-day events
    /// apart.
    /// </summary>
    internal class Day
    {
        private readonly int _cellDuration;
        private readonly List<SortField> _directions;

        internal List<EventPart> eventParts = new List<EventPart>();
        internal List<EventPart> allDayEvents = new List<EventPart>();

        internal Day(DateTime start, DateTime end, string name, string id, int cellDuration, string toolTip, List<SortField> directions)
        {
            Start = start;
            End = end;
            Name = name;
            Id = id;
            ToolTip = toolTip;
            _cellDuration = cellDuration;
            _directions = directions;
            UseEventBoxes = UseBoxes.Always;
            AllDayEnd = DateTimeSpec.DateTime;
        }

        internal DateTime Start { get; private set; }
        internal DateTime End { get; private set; }
        internal string Name { get; private set; }

        /// <summary>
        /// The resource id of a resources view column; null for a day column, which takes the
        /// events of all resources.
        /// </summary>
        internal string Id { get; private set; }
        internal string ToolTip { get; private set; }
        internal UseBoxes UseEventBoxes { private get; set; }

        /// <summary>
        /// Date: an all-day event's end date is its last day. DateTime: its end is exclusive.
        /// </summary>
        internal DateTimeSpec AllDayEnd { private get; set; }

        /// <summary>
        /// The earliest box start of the timed events, or End when there are none.
        /// </summary>
        internal DateTime MinStart { get; private set; }

        /// <summary>
        /// The latest box end of the timed events, or Start when there are none.
        /// </summary>
        internal DateTime MaxEnd { get; private set; }

        internal void Load(List<Event> items)
        {
            eventParts.Clear();
            allDayEvents.Clear();
            foreach (Event e in items)
            {
                if (Id != null && e.ResourceId != Id)
                {
                    continue;
                }
                if (e.AllDay)
                {
                    DateTime end = AllDayEnd == DateTimeSpec.Date ? e.End.Date.AddDays(1) : e.End;
                    DateTime dayStart = Start.Date;
                    if ((e.Start < dayStart.AddDays(1) && end > dayStart) || (e.Start == end && e.Start.Date == dayStart))
                    {
                        allDayEvents.Add(new EventPart(this, e, e.Start, e.End, e.Start, e.End, false));
                    }
                    continue;
                }
                if (e.End <= Start || e.Start >= End)
                {
                    if (!(e.Start == e.End && e.Start == Start))
                    {
                        continue;
                    }
                }
                DateTime start = e.Start < Start ? Start : e.Start;
                DateTime partEnd = e.End > End ? End : e.End;
                bool useBox = UseEventBoxes == UseBoxes.Always || (UseEventBoxes == UseBoxes.ShortEventsOnly && (e.End - e.Start).TotalMinutes < _cellDuration);
                DateTime boxStart = start;
                DateTime boxEnd = partEnd;
                if (useBox)
                {
                    boxStart = Snap(start, false);
                    boxEnd = Snap(partEnd, true);
                    if (boxEnd == boxStart)
                    {
                        boxEnd = boxStart.AddMinutes(_cellDuration);
                    }
                }
                eventParts.Add(new EventPart(this, e, start, partEnd, boxStart, boxEnd, useBox));
            }
            Arrange();
        }

        private DateTime Snap(DateTime time, bool up)
        {
            double minutes = (time - time.Date).TotalMinutes;
            double cells = up ? Math.Ceiling(minutes / _cellDuration) : Math.Floor(minutes / _cellDuration);
            return time.Date.AddMinutes(cells * _cellDuration);
        }

        /// <summary>
        /// Parts whose boxes overlap, directly or through others, form a block; each part goes to
        /// the first column of its block that is free at its start, and all columns of a block
        /// share the width equally. Parts that only touch do not overlap.
        /// </summary>
        private void Arrange()
        {
            var comparer = new EventComparerCustom(_directions);
            eventParts.Sort((a, b) => a.BoxStart != b.BoxStart ? a.BoxStart.CompareTo(b.BoxStart) : comparer.Compare(a.Event, b.Event));
            MinStart = End;
            MaxEnd = Start;
            var block = new List<EventPart>();
            var columnEnds = new List<DateTime>();
            DateTime blockEnd = DateTime.MinValue;
            foreach (var part in eventParts)
            {
                if (part.BoxStart < MinStart)
                {
                    MinStart = part.BoxStart;
                }
                if (part.BoxEnd > MaxEnd)
                {
                    MaxEnd = part.BoxEnd;
                }
                if (block.Count > 0 && part.BoxStart >= blockEnd)
                {
                    CloseBlock(block, columnEnds.Count);
                    columnEnds.Clear();
                }
                int column = columnEnds.FindIndex(end => end <= part.BoxStart);
                if (column < 0)
                {
                    column = columnEnds.Count;
                    columnEnds.Add(part.BoxEnd);
                }
                else
                {
                    columnEnds[column] = part.BoxEnd;
                }
                part.ColumnIndex = column;
                block.Add(part);
                blockEnd = block.Count == 1 || part.BoxEnd > blockEnd ? part.BoxEnd : blockEnd;
            }
            CloseBlock(block, columnEnds.Count);
        }

        private static void CloseBlock(List<EventPart> block, int columns)
        {
            foreach (var part in block)
            {
                part.EvColumn = new EvColumn(part.ColumnIndex * 100 / columns, 100 / columns);
            }
            block.Clear();
        }
    }
}

using System;

namespace DayPilot.Web.Mvc.Data
{
    /// <summary>
    /// The part of an event that falls into one Day: its real times clipped to the day, and the
    /// box times snapped to the cells when a box is used.
    /// </summary>
    internal class EventPart
    {
        internal EventPart(Day day, Event e, DateTime start, DateTime end, DateTime boxStart, DateTime boxEnd, bool useBox)
        {
            Day = day;
            Event = e;
            Start = start;
            End = end;
            BoxStart = boxStart;
            BoxEnd = boxEnd;
            UseBox = useBox;
        }

        internal Day Day { get; private set; }
        internal Event Event { get; private set; }
        internal DateTime Start { get; private set; }
        internal DateTime End { get; private set; }
        internal DateTime BoxStart { get; private set; }
        internal DateTime BoxEnd { get; private set; }
        internal bool UseBox { get; private set; }
        internal int ColumnIndex { get; set; }

        /// <summary>
        /// The horizontal place in the day column, in percent of its width.
        /// </summary>
        internal EvColumn EvColumn { get; set; }
    }

    internal class EvColumn
    {
        internal EvColumn(int startsAtPct, int widthPct)
        {
            StartsAtPct = startsAtPct;
            WidthPct = widthPct;
        }

        internal int StartsAtPct { get; private set; }
        internal int WidthPct { get; private set; }
    }
}

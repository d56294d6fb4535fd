/*
 * Holds one Gantt cell's start and end, set only inside the assembly, plus a Visible flag any
 * caller may set.
 */
using System;
using DayPilot.Web.Mvc.Json;


namespace DayPilot.Web.Mvc.Events.Gantt
{
    public class IncludeCellArgs
    {
        public DateTime Start { get; internal set; }
        public DateTime End { get; internal set; }
        public bool Visible { get; set; }
    }
}

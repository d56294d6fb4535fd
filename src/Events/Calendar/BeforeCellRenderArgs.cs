/*
 * Carries one calendar cell's span and resource to a render handler, which may mark the cell as
 * business time or set its background color.
 */
using System;

namespace DayPilot.Web.Mvc.Events.Calendar
{
    public class BeforeCellRenderArgs
    {
        public DateTime Start { get; internal set; }
        public DateTime End { get; internal set; }
        public string ResourceId { get; internal set; }
        public bool IsBusiness { get; set; }
        public string BackgroundColor { get; set; }
    }
}

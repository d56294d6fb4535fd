/*
 * Holds a header's day of week, set inside the assembly, plus settable background color and HTML.
 */
using System;

namespace DayPilot.Web.Mvc.Events.Month
{
    public class BeforeHeaderRenderArgs
    {
        public string BackgroundColor { get; set; }
        public string Html { get; set; }
        public DayOfWeek DayOfWeek { get; internal set; }
    }
}

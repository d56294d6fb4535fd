/*
 * Gives a header render handler the header's date and name, which it can only read, and takes back
 * a tooltip, inner HTML and background color.
 */
using System;

namespace DayPilot.Web.Mvc.Events.Calendar
{
    public class BeforeHeaderRenderArgs
    {
        public DateTime Date { get; internal set; }
        public string Name { get; internal set; }
        public string ToolTip { get; set; }
        public string InnerHtml { get; set; }
        public string BackgroundColor { get; set; }
    }
}

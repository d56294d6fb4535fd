/*
 * Gives a render handler one event's id, text and span, which it can only read, and takes back
 * what it sets: tooltip, HTML, colors, CSS class, background image and repeat, context menu name,
 * and five switches for click, right-click, move, resize and delete.
 */
using System;
using DayPilot.Web.Mvc.Data;

namespace DayPilot.Web.Mvc.Events.Calendar
{
    public class BeforeEventRenderArgs
    {
        /// <summary>
        /// Only code in this assembly builds these args from an Event, and the four read-only
        /// values are copied from it at that moment.
        /// </summary>
        internal BeforeEventRenderArgs(Event e)
        {
            Id = e.Id;
            Text = e.Text;
            Start = e.Start;
            End = e.End;
            // Every interaction starts enabled, so a handler only switches off what it blocks.
            EventClickEnabled = true;
            EventRightClickEnabled = true;
            EventMoveEnabled = true;
            EventResizeEnabled = true;
            EventDeleteEnabled = true;
        }

        public string Id { get; private set; }
        public string Text { get; private set; }
        public DateTime Start { get; private set; }
        public DateTime End { get; private set; }
        public string ToolTip { get; set; }
        public string Html { get; set; }
        public string BackgroundColor { get; set; }
        public string DurationBarColor { get; set; }
        public string CssClass { get; set; }
        public string BackgroundImage { get; set; }
        public string BackgroundRepeat { get; set; }
        public string ContextMenuClientName { get; set; }
        public bool EventClickEnabled { get; set; }
        public bool EventRightClickEnabled { get; set; }
        public bool EventMoveEnabled { get; set; }
        public bool EventResizeEnabled { get; set; }
        public bool EventDeleteEnabled { get; set; }
    }
}

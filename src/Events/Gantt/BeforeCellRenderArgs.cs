/*
 * Describes one Gantt cell before it is drawn. Start, End and TaskId can be set only inside the
 * assembly, while the colour, html, image and CSS class properties are left for an event handler
 * to set.
 */
using System;

namespace DayPilot.Web.Mvc.Events.Gantt
{
    public class BeforeCellRenderArgs
    {
        internal BeforeCellRenderArgs()
        {            
        }

        public BeforeCellRenderArgs(DateTime start, DateTime end, string taskId)
        {
            Start = start;
            End = end;
            TaskId = taskId;
        }

        public string TaskId { get; internal set; }

        public DateTime End { get; internal set; }

        public DateTime Start { get; internal set; }

        public string BackgroundColor { get; set; }

        public bool IsBusiness { get; set; }


        /// <summary>
        /// Compares this cell's colour with another. Two nulls count as equal, a null colour
        /// against any non-null value gives false, and otherwise plain string equality decides, so
        /// "red" against "red" gives true.
        /// </summary>
        internal bool BackgroundColorEquals(string another)
        {
            if (BackgroundColor == null && another == null)
            {
                return true;
            }
            if (BackgroundColor == null)
            {
                return false;
            }
            return BackgroundColor == another;
        }

        public string Html { get; set; }

        public string BackgroundImage { get; set; }

        public string BackgroundRepeat { get; set; }

        public string CssClass { get; set; }
    }
}

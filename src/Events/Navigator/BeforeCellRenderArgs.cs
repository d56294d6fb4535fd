using System;

namespace DayPilot.Web.Mvc.Events.Navigator
{
    public class BeforeCellRenderArgs
    {
        /// <summary>
        /// cell start datetime (read only)
        /// </summary>
        public DateTime Start { get; internal set; }

        /// <summary>
        /// cell end date/time (read only)
        /// </summary>
        public DateTime End { get; internal set; }

        /// <summary>
        /// cell CSS class
        /// </summary>
        public string CssClass { get; set; }

        /// <summary>
        /// cell innerHTML
        /// </summary>     
        public string InnerHTML { get; set; }

        /// <summary>
        /// True once either property holds anything, even an empty string. Only null in both counts
        /// as untouched.
        /// </summary>
        internal bool IsDirty
        {
            get
            {
                return CssClass != null || InnerHTML != null;
            }
        }
    }
}

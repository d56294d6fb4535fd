using System;

namespace DayPilot.Web.Mvc.Events.Month
{
    /// <summary>
    /// Options for drawing one month cell. Start and End are set by the component. Everything else
    /// may be changed by a handler, and null color means the default.
    /// </summary>
    public class BeforeCellRenderArgs
    {
        /// <summary>
        /// Change cell color.
        /// Set to null to use the default setting.
        /// </summary>
        public string BackgroundColor { get; set; }

        /// <summary>
        /// Mark this day as a business day (for business hours calculations).
        /// </summary>
        public bool IsBusiness { get; set; }

        /// <summary>
        /// cell start datetime (read only)
        /// </summary>
        public DateTime Start { get; internal set; }

        /// <summary>
        /// cell end date/time (read only)
        /// </summary>
        public DateTime End { get; internal set; }

        /// <summary>
        /// Cell header (column header in the default month mode) HTML
        /// </summary>
        public string HeaderHtml { get; set; }

        /// <summary>
        /// Cell header (column header in the default month mode) background color
        /// </summary>
        public string HeaderBackColor { get; set; }

        /// <summary>
        /// CSS class for the cell
        /// </summary>
        public string CssClass { get; set; }

        /// <summary>
        /// innerHTML for the cell
        /// </summary>
        public string InnerHtml { get; set; }

        /// <summary>
        /// Cell background image URL
        /// </summary>
        public string BackgroundImage { get; set; }

        /// <summary>
        /// CSS background repeat mode
        /// </summary>
        public string BackgroundRepeat { get; set; }
    }
}

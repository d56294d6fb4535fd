using System;
using DayPilot.Web.Mvc.Data;

namespace DayPilot.Web.Mvc.Events.Scheduler
{
    /// <summary>
    /// Options for drawing one scheduler cell, which is identified by its start, end and row
    /// resource id.
    /// </summary>
    public class BeforeCellRenderArgs
    {

        /// <summary>
        /// Leaves Start, End and ResourceId unset for the caller to fill. Both constructors begin
        /// with an empty Areas collection.
        /// </summary>
        internal BeforeCellRenderArgs() {
            Areas = new AreaCollection();
        }

        /// <summary>
        /// Creates BeforeCellArgs instance.
        /// </summary>
        /// <param name="start">Cell start</param>
        /// <param name="end">Cell end</param>
        /// <param name="resourceId">Cell row resource value</param>
        public BeforeCellRenderArgs(DateTime start, DateTime end, string resourceId) {
            this.Start = start;
            this.End = end;
            this.ResourceId = resourceId;
            this.Areas = new AreaCollection();
        }

        /// <summary>
        /// The resource value for the cell's row.
        /// </summary>
        public string ResourceId { get; internal set; }

        /// <summary>
        /// The end of the cell (read only).
        /// </summary>
        public DateTime End { get; internal set; }

        /// <summary>
        /// The start of the cell (read only).
        /// </summary>
        public DateTime Start { get; internal set; }

        /// <summary>
        /// The value of the cell background color. The default is a brush defined by the theme.
        /// </summary>
        public string BackgroundColor { get; set; }

        /// <summary>
        /// Mark this cell as a business time (used in conjunction with Scheduler.BusinessBeginsHour and Scheduler.BusinessEndsHour).
        /// </summary>
        public bool IsBusiness { get; set; }

        /// <summary>
        /// Two nulls count as equal, and a null color never equals a set one. Otherwise the strings
        /// are compared ordinally, so case matters.
        /// </summary>
        internal bool BackgroundColorEquals(string another) {
            if (this.BackgroundColor == null && another == null) {
                return true;
            }
            if (this.BackgroundColor == null) {
                return false;
            }
            return this.BackgroundColor == another;
        }

        /// <summary>
        /// The innerHTML for the cell. Use this property to do any custom rendering for the cell.
        /// </summary>
        public string InnerHtml { get; set; }

        /// <summary>
        /// Cell background image
        /// </summary>
        public string BackgroundImage { get; set; }

        /// <summary>
        /// Background image mode
        /// </summary>
        public string BackgroundRepeat { get; set; }

        /// <summary>
        /// Cell CSS class.
        /// </summary>
        public string CssClass { get; set; }

        public AreaCollection Areas { get; internal set; }

        /// <summary>
        /// Disable the cell, any user actions are not allowed.
        /// </summary>
        public bool Disabled { get; set; }

    }
}

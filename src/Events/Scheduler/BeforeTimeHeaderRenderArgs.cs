using System;
using DayPilot.Web.Mvc.Data;

namespace DayPilot.Web.Mvc.Events.Scheduler
{
    /// <summary>
    /// Event argument for the OnBeforeTimeHeaderRender event. Contains information about the current time header cell and customization properties.
    /// </summary>
    public class BeforeTimeHeaderRenderArgs
    {
        /// <summary>
        /// Every property except Visible reads or writes this cell directly. Changes made by a
        /// handler land on the TimeHeaderCell itself, and there is no separate copy to merge back.
        /// </summary>
        internal TimeHeaderCell Cell { get; private set; }

        /// <summary>
        /// This is the only way to create an instance. A null cell makes every property except
        /// Visible throw NullReferenceException.
        /// </summary>
        internal static BeforeTimeHeaderRenderArgs FromCell(TimeHeaderCell cell)
        {
            BeforeTimeHeaderRenderArgs args = new BeforeTimeHeaderRenderArgs();
            args.Cell = cell;
            return args;
        }

        /// <summary>
        /// Start date/time
        /// </summary>
        public DateTime Start
        {
            get
            {
                return Cell.Start;
            }
        }

        /// <summary>
        /// End date/time.
        /// </summary>
        public DateTime End
        {
            get
            {
                return Cell.End;
            }
        }

        /// <summary>
        /// Background color (for grouping cells only).
        /// </summary>
        public string BackColor
        {
            get
            {
                // Handlers see and overwrite whatever colour the cell already holds.
                return Cell.BackColor;
            }
            set
            {
                Cell.BackColor = value;
            }
        }

        /// <summary>
        /// HTML content of the cell.
        /// </summary>
        public string InnerHtml
        {
            get { return Cell.InnerHtml; } 
            set { Cell.InnerHtml = value; }
        }

        /// <summary>
        /// Level (header row). Used only in hierarchical headers defined using TimeHeaders.
        /// </summary>
        public int Level
        {
            get
            {
                return Cell.Level;
            } 
                
            set
            {
                Cell.Level = value;
            }
        }

        /// <summary>
        /// Cell tooltip (title attribute)
        /// </summary>
        public string ToolTip 
        {
            get
            {
                return Cell.ToolTip;
            }
            set
            {
                Cell.ToolTip = value;
            }
        }

        /// <summary>
        /// Deprecated, use OnIncludeCell() event instead.
        /// </summary>
        [Obsolete("Use OnIncludeCell() instead of OnBeforeTimeHeaderRender. Time cell visibility is no longer controlled using OnBeforeTimeHeaderRender.")]
        public bool Visible { get; set; }

        /// <summary>
        /// Specifies if the cell is a column grouping cell.
        /// </summary>
        public bool IsColGroup
        {
            // Read-only here, so a handler cannot turn a cell into a grouping cell.
            get { return Cell.IsColGroup; }
        }

        /// <summary>
        /// Collection of custom areas.
        /// </summary>
        public AreaCollection Areas
        {
            get { return Cell.Areas; }
        }
    }
}

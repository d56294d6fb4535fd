using System;
using System.Collections.Generic;

using DayPilot.Web.Mvc.Data;

namespace DayPilot.Web.Mvc.Events.Scheduler
{
    /// <summary>
    /// Argument sent to the server event BeforeResHeaderRender.
    /// 
    /// It holds all available information about the current row and allows changing the rendering.
    /// </summary>
    public class BeforeResHeaderRenderArgs 
    {
        /// <summary>
        /// User-defined data source item object for the current row.
        /// </summary>
        public DataItemWrapper DataItem { get; internal set; }

        /// <summary>
        /// Collection of row custom Areas
        /// </summary>
        public AreaCollection Areas { get; private set; }

        /// <summary>
        /// Background color of the resource row header cell.
        /// 
        /// Format: HTML hex color in format #RRGGBB (e.g. "#ff0000" for red)
        /// </summary>
        public string BackgroundColor { get; set; }

        /// <summary>
        /// The row header tooltip displayed when the cursor is hovering over the header.
        /// </summary>
        public string ToolTip { get; set; }

        /// <summary>
        /// HTML content displayed in the resource row header.
        /// </summary>
        [Obsolete("Use .Html instead.")]
        public string InnerHtml { get { return Html; } set { Html = value; } }

        /// <summary>
        /// HTML content displayed in the resource row header.
        /// </summary>
        public string Html { get; set; }

        /// <summary>
        /// Minimum height of the item in the time area.
        /// </summary>
        public int? MinHeight { get; set; }

        /// <summary>
        /// The row header bottom margin (e.g. for creating a vertical group separator).
        /// </summary>
        public int? MarginBottom { get; set; }

        /// <summary>
        /// Row default height.
        /// </summary>
        public int? EventHeight { get; set; }

        /// <summary>
        /// Row / resource ID
        /// </summary>
        public string Id { get; internal set; }

        /// <summary>
        /// Row name
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// A string with an additional CSS class name for the cell.
        /// </summary>
        public string CssClass { get; set; }

        /// <summary>
        /// Start Date
        /// </summary>
        [Obsolete("Use .Start instead.")]
        public DateTime Date { get { return Start; } internal set { Start = value; } }  // deprecated, use Start

        /// <summary>
        /// Start Date
        /// </summary>
        public DateTime Start { get; internal set; }

        /// <summary>
        /// Specifies if this row header can be moved (supports vertical row grouping).
        /// </summary>
        public bool MoveEnabled { get; set; }

        /// <summary>
        /// Is the cell in the corner (above the vertical row of headers)
        /// </summary>
        [Obsolete("BeforeResHeaderRender is no longer called for the upper-left corner. Use DayPilotScheduler.CornerHtml instead.")]
        public bool IsCorner { get; internal set; }

        /// <summary>
        /// Only the scheduler creates this. Id, Name, Start, DataItem, Tags and Columns are filled
        /// in afterwards through their internal setters.
        /// </summary>
        internal BeforeResHeaderRenderArgs()
        {
            // Areas and Columns start as empty collections, so handlers can add to them without a
            // null check. Tags gets no default and stays null until assigned.
            Areas = new AreaCollection();
            Columns = new List<ResourceColumn>();
            // Rows can be moved by default. A handler sets MoveEnabled to false to lock a row.
            MoveEnabled = true;
        }

        /// <summary>
        /// Collection of custom columns defined in ResourceCollection.
        /// </summary>
        public List<ResourceColumn> Columns { get; internal set; }

        /// <summary>
        /// Resource tags defined in the backend. Tags for the current resource/row are selected using the backend tagFields property.
        /// </summary>
        public ResourceTagCollection Tags { get; internal set; }

    }
}

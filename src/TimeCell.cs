using System;
using System.Collections;

namespace DayPilot.Web.Mvc
{
    /// <summary>
    /// Represents a time cell.
    /// </summary>
    [Serializable()]
    public class TimeCell
    {
        public TimeCell()
        {

        }

        public TimeCell(DateTime start, DateTime end, int width)
            : this()
        {
            this.Start = start;
            this.End = end;
            this.Width = width;
        }

        /// <summary>
        /// Width stays null here, so the default CellWidth applies.
        /// </summary>
        public TimeCell(DateTime start, DateTime end)
            : this()
        {
            this.Start = start;
            this.End = end;
        }
        /// <summary>
        /// Start of the time range mapped to the cell.
        /// </summary>
        public DateTime Start { get; set; }

        /// <summary>
        /// End of the time range mapped to the cell.
        /// </summary>
        public DateTime End { get; set; }

        /// <summary>
        /// Cell width in pixels. If it's empty, the default cell width (specified in <code>CellWidth</code> property) is used.
        /// </summary>
        public int? Width { get; set; }

        internal Hashtable GetJson()
        {
            var result = new Hashtable();

            // Start and End are stored as DateTime values. Their text form is left to the
            // serializer.
            result["start"] = Start;
            result["end"] = End;
            
            // An unset width is left out rather than sent as null. An explicit 0 is still sent.
            if (this.Width != null)
            {
                result["width"] = Width;
            }

            return result;
        }
    }
}

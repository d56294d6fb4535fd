/*
 * Holds one time header cell's range, level, back color, text, tool tip and areas, and turns them
 * into a Hashtable that a JSON answer can carry to the browser.
 */
using System;
using System.Collections;

namespace DayPilot.Web.Mvc.Data
{
    /// <summary>
    /// One cell of a time header row, as the browser draws it.
    /// </summary>
    internal class TimeHeaderCell
    {
        internal TimeHeaderCell()
        {
            Areas = new AreaCollection();
        }

        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public string BackColor { get; set; }
        public string InnerHtml { get; set; }
        public string ToolTip { get; set; }
        public int Level { get; set; }
        public bool IsColGroup { get; set; }
        public AreaCollection Areas { get; private set; }

        internal Hashtable ToJson()
        {
            var result = new Hashtable();
            // The "s" format writes a sortable yyyy-MM-ddTHH:mm:ss string with no time zone part,
            // the same format the other answers use.
            result["start"] = Start.ToString("s");
            result["end"] = End.ToString("s");
            result["level"] = Level;
            result["innerHTML"] = InnerHtml;
            // Tool tip, back color and areas are added only when set, so an empty value leaves its
            // key out of the JSON entirely.
            if (!String.IsNullOrEmpty(ToolTip))
            {
                result["toolTip"] = ToolTip;
            }
            if (!String.IsNullOrEmpty(BackColor))
            {
                result["backColor"] = BackColor;
            }
            if (Areas.Count > 0)
            {
                result["areas"] = Areas.GetList();
            }
            return result;
        }
    }
}

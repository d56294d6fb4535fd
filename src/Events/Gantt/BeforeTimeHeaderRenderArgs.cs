/*
 * Gives an event handler access to one time header cell. Start and End are read-only, while
 * BackColor, InnerHtml, Level and ToolTip read and write straight through to the wrapped
 * TimeHeaderCell, so a handler's changes land on that cell object itself.
 */
using DayPilot.Web.Mvc.Data;

namespace DayPilot.Web.Mvc.Events.Gantt
{
    public class BeforeTimeHeaderRenderArgs
    {
        private TimeHeaderCell cell;

        /// <summary>
        /// Attaches the cell whose properties every accessor below reads and writes.
        /// </summary>
        internal static BeforeTimeHeaderRenderArgs FromCell(TimeHeaderCell cell)
        {
            var e = new BeforeTimeHeaderRenderArgs();
            e.cell = cell;
            return e;
        }

        public System.DateTime Start
        {
            get
            {
                return cell.Start;
            }
        }

        public System.DateTime End
        {
            get
            {
                return cell.End;
            }
        }

        public string BackColor
        {
            get
            {
                return cell.BackColor;
            }
            set
            {
            
                cell.BackColor = value;
            }            
        }

        public string InnerHtml
        {
            get
            {
                return cell.InnerHtml;
            }
            set
            {
                cell.InnerHtml = value;
            }
        }

        public int Level
        {
            get
            {
                return cell.Level;
            }
            set
            {
                cell.Level = value;
            }
        }

        public string ToolTip
        {
            get
            {
                return cell.ToolTip;
            }
            set
            {
                cell.ToolTip = value;
            }
        }

    }
}

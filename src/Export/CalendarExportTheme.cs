/*
 * Holds the default colors, fonts and sizes for drawing an exported calendar; every field is
 * public and writable, so a caller can replace any value on an instance before export.
 */
using System.Drawing;

namespace DayPilot.Web.Mvc.Export
{
    public class CalendarExportTheme
    {
        public int DurationBarWidth = 5;
        /// <summary>
        /// ColorTranslator.FromHtml also accepts three-digit shorthand, so "#999" below is read as
        /// "#999999".
        /// </summary>
        public Color BorderColor = ColorTranslator.FromHtml("#c0c0c0");
        /// <summary>
        /// GraphicsUnit.Pixel makes 12f a height of 12 pixels rather than 12 points; the other
        /// fonts follow the same rule.
        /// </summary>
        public Font AllDayEventFont = new Font(new FontFamily("Tahoma"), 12f, GraphicsUnit.Pixel);
        public Color AllDayEventBorderColor = ColorTranslator.FromHtml("#999");
        public Color AllDayEventFontColor = ColorTranslator.FromHtml("#666");
        public Color AllDayEventBackColor = Color.White;
        public Font HeaderFont = new Font(new FontFamily("Tahoma"), 12f, GraphicsUnit.Pixel);
        public Color HeaderFontColor = ColorTranslator.FromHtml("#333");
        public Font HourFont = new Font(new FontFamily("Tahoma"), 21f, GraphicsUnit.Pixel);
        public Color HourFontColor = ColorTranslator.FromHtml("#333");
        public Color HourNameBackColor = ColorTranslator.FromHtml("#f3f3f3");
        public Color HourNameBorderColor = ColorTranslator.FromHtml("#c0c0c0");
        public Color HourBorderColor = ColorTranslator.FromHtml("#ddd");
        public Color EventBorderColor = ColorTranslator.FromHtml("#999");
        public Font EventFont = new Font(new FontFamily("Tahoma"), 12f, GraphicsUnit.Pixel);
        public Color EventFontColor = ColorTranslator.FromHtml("#666");
        public Color DurationBarColor = ColorTranslator.FromHtml("#1066a8");
        public Color NonBusinessBackColor = ColorTranslator.FromHtml("#f9f9f9");
        public Color BackColor = Color.White;
    }
}

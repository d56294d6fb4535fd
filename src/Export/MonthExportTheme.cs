/*
 * Default colors, fonts and text settings for a month export, kept as public fields that can be
 * changed per instance.
 */
using System.Drawing;
using DayPilot.Web.Mvc.Enums.Month;

namespace DayPilot.Web.Mvc.Export
{
    public class MonthExportTheme
    {
        /// <summary>
        /// ColorTranslator.FromHtml also accepts the three-digit form, so "#ddd" is read as
        /// "#dddddd".
        /// </summary>
        public Color BorderColor = ColorTranslator.FromHtml("#c0c0c0");
        public Color InnerBorderColor = ColorTranslator.FromHtml("#ddd");
        public Color NonBusinessBackColor = ColorTranslator.FromHtml("#f9f9f9");
        public Color BackColor = Color.White;

        public Color HeaderFontColor = ColorTranslator.FromHtml("#333");
        /// <summary>
        /// GraphicsUnit.Pixel makes the size 12 pixels, not 12 points. Each field creates its own
        /// Font, so every theme instance holds separate Font objects.
        /// </summary>
        public Font HeaderFont = new Font(new FontFamily("Tahoma"), 12, GraphicsUnit.Pixel);
        public Color HeaderBackColor = ColorTranslator.FromHtml("#f3f3f3");
        public Color EventBorderColor = ColorTranslator.FromHtml("#999");
        public Font EventFont = new Font(new FontFamily("Tahoma"), 12, GraphicsUnit.Pixel);
        public int EventTextLeftIndent = 2;
        public Font EventTimeFont = new Font(new FontFamily("Tahoma"), 12, GraphicsUnit.Pixel);
        public Color EventTimeFontColor = Color.Gray;
        public Color EventBackColor = Color.White;
        public Color EventFontColor = ColorTranslator.FromHtml("#666");
        public TextAlignment EventTextAlignment = TextAlignment.Center;
        public Layer EventTextLayer = Layer.Bottom;
    }
}

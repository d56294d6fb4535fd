/*
 * Renders a month calendar into a raster image with System.Drawing: a weekday header band, a grid
 * of day cells and boxes for the events. Events loaded through EventsFromEnumerable become
 * ProcessedEvent copies that carry colours and text. They are then laid out in one of two modes
 * chosen by config.EventStackingMode: cell mode lists each event under the day it starts on, while
 * row mode clips events to each week row they overlap and packs them first-fit into horizontal
 * lines. Layout has to run before sizing, because row heights grow with the number of lines and
 * the image height is summed from the rows. _export therefore prepares rows and events, sizes the
 * bitmap, and then draws cells, header and events in that order. The image width comes from
 * config.Width, and the last column takes the remainder of the division.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using DayPilot.Web.Mvc.Enums.Month;
using DayPilot.Web.Mvc.Recurrence;

namespace DayPilot.Web.Mvc.Export {
    /// <summary>
    /// Renders a month grid with its events into a bitmap. Set EventSortExpression before
    /// loading events with EventsFromEnumerable, because the sort fields' values are read while
    /// the events are loaded.
    /// </summary>
    public class MonthExporter {
        /// <summary>
        /// Loaded events, replaced on every EventsFromEnumerable call; both layout modes read from
        /// this list.
        /// </summary>
        private List<Data.Event> Items = new List<Data.Event>();
        /// <summary>
        /// LineSpace is added inside LineHeight and again for each line step, so each stacked event
        /// line advances EventHeight + 2 pixels.
        /// </summary>
        private const int LineSpace = 1;
        /// <summary>
        /// Week rows, rebuilt by PrepareRows on every export; row-mode placement and all height and
        /// top calculations read them.
        /// </summary>
        private List<Row> _rows;
        /// <summary>
        /// Cell-mode layout indexed as [column][row]; filled only when EventStackingMode is Cell.
        /// </summary>
        private List<List<Cell>> _cellEvents;
        private string _eventSortExpression;
        private DayPilotMonthConfig config = new DayPilotMonthConfig();
        private MonthExportTheme theme = new MonthExportTheme();
        /// <summary>
        /// Parsed sort order; it is handed to the field mappings during loading and to the
        /// comparers during layout.
        /// </summary>
        private Data.SortExpression SortFields = new Data.SortExpression();

        public MonthExporter() { }

        public MonthExporter(DayPilotMonthConfig config) {
            this.config = config;
        }

        public MonthExporter(DayPilotMonthConfig config, MonthExportTheme theme) {
            this.config = config;
            this.theme = theme;
        }

        /// <summary>
        /// Each call reruns the whole layout and drawing, and the caller owns and disposes the
        /// returned bitmap.
        /// </summary>
        public Bitmap ExportBitmap() {
            return _export();
        }

        /// <summary>
        /// The intermediate bitmap is disposed once it is encoded. The stream is rewound to
        /// position 0 so the caller can read it from the start, and the caller owns it.
        /// </summary>
        public MemoryStream Export(ImageFormat format) {
            Bitmap bitmap = ExportBitmap();

            MemoryStream ms = new MemoryStream();
            bitmap.Save(ms, format);
            bitmap.Dispose();
            ms.Seek(0, SeekOrigin.Begin);

            return ms;
        }

        private Bitmap _export() {
            // These two calls must come before the size calls, because GetHeight reads _rows and
            // their line counts.
            PrepareRows();
            PrepareEvents();

            // size
            int width = GetWidth();
            int height = GetHeight();

            //create image
            Bitmap bitmap = new Bitmap(width, height);

            // prepare canvas
            Graphics g = Graphics.FromImage(bitmap);
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

            // Cells are painted first and the header band second; events go last so nothing paints
            // over them.
            DrawCells(g);
            DrawHeader(g);
            DrawEvents(g);

            // border
            g.DrawRectangle(new Pen(theme.BorderColor, 1.0f), 0, 0, width - 1, height - 1);
            // The outer border was drawn at width-1 and height-1 so its 1px line stays inside the
            // bitmap; only the Graphics is released here, and the bitmap goes to the caller.
            g.Dispose();

            return bitmap;
        }

        /// <summary>
        /// Each row starts 7 days after the previous one from StartDate and spans GetColCount days,
        /// end exclusive. For example, with 7 columns row 2 covers StartDate+14 up to StartDate+21.
        /// </summary>
        private void PrepareRows() {
            _rows = new List<Row>();
            for (int i = 0; i < config.GetRowCount(); i++) {
                Row r = new Row();
                r.Export = this;
                r.Start = StartDate.AddDays(i * 7);
                r.End = r.Start.AddDays(config.GetColCount());
                _rows.Add(r);
            }
        }

        /// <summary>
        /// The cell list is flat and row-major, so the cell at (row, col) is at index row *
        /// colCount + col; for example, row 1, col 3 with 7 columns is index 10.
        /// </summary>
        private void DrawCells(Graphics g) {
            List<Hashtable> cells = GetCells();

            int rowCount = config.GetRowCount();
            int colCount = config.GetColCount();

            for (int row = 0; row < rowCount; row++) {
                for (int col = 0; col < colCount; col++) {
                    DrawCell(g, col, row, cells[row * colCount + col]);
                }
            }
        }

        /// <summary>
        /// Builds one Hashtable per day, stepping a fixed 7 days per row from config.FirstDay. Days
        /// for which config.IsWeekend is true are left out unless ShowWeekend is set.
        /// </summary>
        internal List<Hashtable> GetCells() {
            int rows = config.GetRowCount();

            List<Hashtable> list = new List<Hashtable>();

            for (int row = 0; row < rows; row++) {
                for (int i = 0; i < 7; i++) {

                    DateTime d = config.FirstDay.AddDays(row * 7 + i);

                    Events.Month.BeforeCellRenderArgs e = new Events.Month.BeforeCellRenderArgs();
                    e.Start = d;
                    e.End = d.AddDays(1);
                    e.IsBusiness = !config.IsWeekend(d);
                    // Colours are stored as HTML strings, and DrawCell parses them back with
                    // ColorTranslator.FromHtml.
                    e.BackgroundColor = e.IsBusiness ? ColorTranslator.ToHtml(theme.BackColor) : ColorTranslator.ToHtml(theme.NonBusinessBackColor);
                    // The first day of a month gets the month name before its number, so month
                    // boundaries show in the grid; other days show just the number.
                    e.HeaderHtml = d.Day == 1 ? String.Format("{0} {1}", Utils.Year.GetMonthName(d.Month), d.Day) : d.Day.ToString();
                    e.HeaderBackColor = String.Empty;

                    if (config.ShowWeekend || e.IsBusiness) {
                        Hashtable cell = new Hashtable();

                        // The "business" key exists only for business days, and DrawCell reads a
                        // missing key as false.
                        if (e.IsBusiness) {
                            cell["business"] = e.IsBusiness;
                        }

                        cell["backColor"] = e.BackgroundColor;
                        cell["headerHtml"] = e.HeaderHtml;

                        // The optional keys are added only when non-empty, so readers can treat a
                        // null lookup as "not set".
                        if (!String.IsNullOrEmpty(e.HeaderBackColor)) {
                            cell["headerBackColor"] = e.HeaderBackColor;
                        }

                        if (!String.IsNullOrEmpty(e.CssClass)) {
                            cell["cssClass"] = e.CssClass;
                        }

                        if (!String.IsNullOrEmpty(e.InnerHtml)) {
                            cell["html"] = e.InnerHtml;
                        }

                        if (!String.IsNullOrEmpty(e.BackgroundImage)) {
                            cell["backImage"] = e.BackgroundImage;
                        }

                        if (!String.IsNullOrEmpty(e.BackgroundRepeat)) {
                            cell["backRepeat"] = e.BackgroundRepeat;
                        }

                        list.Add(cell);
                    }

                }
            }

            return list;
        }

        private void DrawEvents(Graphics g) {
            if (config.EventStackingMode == StackingMode.Cell) {
                DrawEventsCells(g);
            }
            else {
                DrawEventsRows(g);
            }
        }

        /// <summary>
        /// The outer list walks columns and the inner list walks rows, matching the [column][row]
        /// order built in PrepareEventsCells. Each cell is rendered to its own bitmap, copied to
        /// the cell's position and then disposed.
        /// </summary>
        private void DrawEventsCells(Graphics g) {
            int col = 0;
            foreach (List<Cell> cell in _cellEvents) {
                int row = 0;
                foreach (Cell c in cell) {
                    Image image = GetCellEvents(c, col);
                    int left = GetCellStart(col);
                    int top = GetRowTop(row);
                    
                    g.DrawImage(image, left, top);
                    image.Dispose();
                    row++;
                }

                col++;
            }
        }

        /// <summary>
        /// The cell bitmap is MinCellHeight tall, so events stacked below that height land outside
        /// it and are not shown. Each event sits in a slot below the cell header. Example: with
        /// EventHeight 20 and CellHeaderHeight 16, the third event (row 2) has top = 16 + 22 * 2 =
        /// 60.
        /// </summary>
        private Image GetCellEvents(Cell c, int column) {
            int cellWidth = GetCellWidth(column);
            int cellHeight = config.MinCellHeight;

            Bitmap bitmap = new Bitmap(cellWidth, cellHeight);
            Graphics g = Graphics.FromImage(bitmap);
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

            int row = 0;
            foreach (ProcessedEvent pe in c.Events) {
                int left = 2;
                int top = config.CellHeaderHeight + (LineHeight() + LineSpace) * row;
                int width = cellWidth - left * 2;
                int height = config.EventHeight;

                Brush backBrush = new SolidBrush(ColorTranslator.FromHtml(pe.BackColor));

                g.FillRectangle(backBrush, left, top, width, height);

                Rectangle textRect = new Rectangle(left, top, width, height);

                // Each text piece fills its own background patch before drawing, so whichever
                // piece is drawn later covers the earlier one where they overlap. Bottom draws the
                // title first, so the times end up above it. Passing true means cell mode shows
                // real times, never "~".
                if (theme.EventTextLayer == Layer.Bottom) {
                    DrawEventText(g, pe, textRect);
                    if (config.EventStartTime) {
                        DrawEventLeft(g, pe, textRect, true);
                    }
                    if (config.EventEndTime) {
                        DrawEventRight(g, pe, textRect, true);
                    }
                }
                else {
                    if (config.EventStartTime) {
                        DrawEventLeft(g, pe, textRect, true);
                    }
                    if (config.EventEndTime) {
                        DrawEventRight(g, pe, textRect, true);
                    }
                    DrawEventText(g, pe, textRect);
                }

                Pen borderPen = new Pen(theme.EventBorderColor);
                g.DrawRectangle(borderPen, left, top, width, height);
                

                row++;

            }
            g.Dispose();

            return bitmap;
        }

        /// <summary>
        /// Row mode draws every placed part of every line in every row. An event spanning several
        /// weeks is drawn once per row it overlaps.
        /// </summary>
        private void DrawEventsRows(Graphics g) {
            foreach (Row r in _rows) {
                foreach (Line l in r.Lines) {
                    foreach (EventPart e in l.Events) {
                        DrawEvent(g, e);
                    }
                }
            }

        }

        /// <summary>
        /// The box spans all the columns the part covers, minus 2px on each side. Example: two
        /// 142px columns give 284 - 4 = 280px.
        /// </summary>
        private void DrawEvent(Graphics g, EventPart e) {
            ProcessedEvent pe = (ProcessedEvent) e.Ev;

            int left = GetCellStart(e.ColStart) + 2;
            int width = 0;
            for (int i = 0; i < e.ColWidth; i++) {
                width += GetCellWidth(e.ColStart + i);
            }
            width -= 4; // dual padding 2px
            // The vertical position comes from the row index and line index stored when the part
            // was placed by PutIntoLine.
            int top = GetEventTop(e.Row, e.Line);
            int height = config.EventHeight;

            Brush backBrush = new SolidBrush(ColorTranslator.FromHtml(pe.BackColor));
            g.FillRectangle(backBrush, left, top, width, height);

            int padding = 2;
            // The text area is inset 2px on every side plus 1px more on the right. For the 280px
            // box above it is 280 - 1 - 4 = 275px wide.
            Rectangle textRect = new Rectangle(left + padding, top + padding, width - 1 - 2 * padding, height - 2 * padding);

            if (theme.EventTextLayer == Layer.Bottom) {
                DrawEventText(g, pe, textRect);
                if (config.EventStartTime) {
                    DrawEventLeft(g, e, textRect);
                }
                if (config.EventEndTime) {
                    DrawEventRight(g, e, textRect);
                }
            }
            else {
                if (config.EventStartTime) {
                    DrawEventLeft(g, e, textRect);
                }
                if (config.EventEndTime) {
                    DrawEventRight(g, e, textRect);
                }
                DrawEventText(g, pe, textRect);
            }

            Pen borderPen = new Pen(theme.EventBorderColor);
            g.DrawRectangle(borderPen, left, top, width, height);
        }

        private void DrawEventText(Graphics g, ProcessedEvent pe, Rectangle textRect) {
            Brush fontBrush = new SolidBrush(ColorTranslator.FromHtml(pe.FontColor));

            Rectangle rect = new Rectangle(textRect.Location, textRect.Size);

            StringFormat format = new StringFormat();
            Font font = theme.EventFont;
            // Centred text gets a background patch the size of the measured string, centred in
            // textRect. If the string is wider than textRect, the patch covers all of textRect
            // instead.
            if (theme.EventTextAlignment == TextAlignment.Center) {
                format.Alignment = StringAlignment.Center;

                Size size = Size.Ceiling(g.MeasureString(pe.InnerHtml, font));
                Rectangle r = new Rectangle(textRect.X + textRect.Width / 2 - size.Width / 2, textRect.Y, size.Width, size.Height);
                if (r.Width > textRect.Width) {
                    r = new Rectangle(textRect.Location, textRect.Size);
                }

                g.FillRectangle(new SolidBrush(ColorTranslator.FromHtml(pe.BackColor)), r);
            }
            else {
                // When start times are shown, left-aligned text moves right by EventTextLeftIndent
                // to leave the indent column for the time drawn by DrawEventLeft.
                if (config.EventStartTime) {
                    rect.X += theme.EventTextLeftIndent;
                    rect.Width -= theme.EventTextLeftIndent;
                }

                Size size = Size.Ceiling(g.MeasureString(pe.InnerHtml, font));
                Rectangle r = new Rectangle(rect.Location, size);
                // The patch is clipped to the text area so a long title does not paint past the
                // event box.
                r.Width = Math.Min(rect.Width, r.Width);
                r.Height = Math.Min(rect.Height, r.Height);

                g.FillRectangle(new SolidBrush(ColorTranslator.FromHtml(pe.BackColor)), r);
            }

            // DrawString lays the title out inside rect, so text wider than rect wraps and is cut
            // at its edges.
            g.DrawString(pe.InnerHtml, font, fontBrush, rect, format);
        }

        /// <summary>
        /// Shows the time only when the part holds the event's real start; parts in later weeks
        /// show "~".
        /// </summary>
        private void DrawEventLeft(Graphics g, EventPart e, Rectangle textRect) {
            DrawEventLeft(g, (ProcessedEvent)e.Ev, textRect, e.StartsHere);
        }

        private void DrawEventLeft(Graphics g, ProcessedEvent pe, Rectangle textRect, bool startsHere) {
            // "~" marks an event that began in an earlier row.
            string text = startsHere ? Utils.TimeFormatter.GetHourMinutes(pe.Start, config.TimeFormat) : "~";

            Brush fontBrush = new SolidBrush(theme.EventTimeFontColor);
            Font font = theme.EventTimeFont; 

            // With centred titles the time sits at the left edge of textRect, over a patch sized
            // to the measured time.
            if (theme.EventTextAlignment == TextAlignment.Center) {
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Near;

                Size size = Size.Ceiling(g.MeasureString(text, font));
                Rectangle rect = new Rectangle(textRect.Location, size);
                g.FillRectangle(new SolidBrush(ColorTranslator.FromHtml(pe.BackColor)), rect);

                g.DrawString(text, font, fontBrush, textRect, format);
            }
            else {
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Far;

                Size size = Size.Ceiling(g.MeasureString(text, font));
                // Otherwise the time is right-aligned in a box ending at textRect.X +
                // EventTextLeftIndent and clipped so it never starts left of textRect. Example: X
                // = 10, indent 40, time width 50 give rect.X = 0, which is moved to 10 with width
                // 40.
                Rectangle rect = new Rectangle(textRect.X + theme.EventTextLeftIndent - size.Width, textRect.Y, size.Width, size.Height);
                if (rect.X < textRect.X) {
                    int diff = textRect.X - rect.X;
                    rect.X += diff;
                    rect.Width -= diff;
                }

                g.FillRectangle(new SolidBrush(ColorTranslator.FromHtml(pe.BackColor)), rect);
                g.DrawString(text, font, fontBrush, rect, format);
            }
            
        }

        private void DrawEventRight(Graphics g, EventPart e, Rectangle textRect) {
            DrawEventRight(g, (ProcessedEvent)e.Ev, textRect, e.EndsHere);
        }

        private void DrawEventRight(Graphics g, ProcessedEvent pe, Rectangle textRect, bool endsHere) {
            // "~" marks an event that continues past the end of this row.
            string text = endsHere ? Utils.TimeFormatter.GetHourMinutes(pe.End, config.TimeFormat) : "~";

            Brush fontBrush = new SolidBrush(theme.EventTimeFontColor);
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Far;
            Font font = theme.EventTimeFont;

            Size size = Size.Ceiling(g.MeasureString(text, font));
            // The patch sits against the right edge of textRect, and the time is far-aligned into
            // the same edge.
            Rectangle rect = new Rectangle(textRect.X + textRect.Width - size.Width, textRect.Y, size.Width, size.Height);
            g.FillRectangle(new SolidBrush(ColorTranslator.FromHtml(pe.BackColor)), rect);

            g.DrawString(text, font, fontBrush, textRect, format);
        }

        private int GetEventTop(int row, int line) {
            int top = config.HeaderHeight;

            for (int i = 0; i < row; i++) {
                top += _rows[i].GetHeight();
            }

            top += config.CellHeaderHeight;

            top += line * (LineHeight() + LineSpace);

            return top;
        }

        /// <summary>
        /// Every column gets the integer share of the width, and the last one also takes the
        /// remainder. Example: 1000px over 7 columns gives 142 each and 148 for the last, which
        /// adds up to exactly 1000. GetWidth is re-parsed on each call and can throw.
        /// </summary>
        private int GetCellWidth(int x) {
            if (x == config.GetColCount() - 1) {
                return GetWidth() / config.GetColCount() + GetWidth() % config.GetColCount();
            }

            return GetWidth() / config.GetColCount();
        }

        /// <summary>
        /// Left edge of a column, found by adding up the widths of all columns before it.
        /// </summary>
        private int GetCellStart(int x) {
            int res = 0;
            for (int i = 0; i < x; i++) {
                res += GetCellWidth(i);
            }
            
            return res;
        }

        private void DrawCell(Graphics g, int x, int y, Hashtable cell) {
            int cellStart = GetCellStart(x);
            int cellWidth = GetCellWidth(x);
            int cellHeight = _rows[y].GetHeight();

            int rowTop = GetRowTop(y);

            // A missing "business" key counts as a non-business day.
            bool business = cell["business"] != null && (bool) cell["business"];

            Color backColor = business ? theme.BackColor : theme.NonBusinessBackColor;

            // A "backColor" entry overrides the theme colour chosen just above; GetCells always
            // sets it.
            if (!String.IsNullOrEmpty((string) cell["backColor"])) {
                backColor = ColorTranslator.FromHtml((string) cell["backColor"]);
            }

            Brush backBrush = new SolidBrush(backColor);
            g.FillRectangle(backBrush, cellStart, rowTop, cellWidth, cellHeight);

            Pen borderPen = new Pen(theme.InnerBorderColor);
            g.DrawRectangle(borderPen, cellStart, rowTop, cellWidth, cellHeight);

            string headerBackColorStr = (string) cell["headerBackColor"];
            // The header strip falls back to the cell background when no header colour is given.
            Color headerBackColor = string.IsNullOrEmpty(headerBackColorStr) ? backColor : ColorTranslator.FromHtml(headerBackColorStr);
            
            Brush headerBackBrush = new SolidBrush(headerBackColor);
            // The strip is inset 1px on the left, top and right so the inner border drawn just
            // before it stays visible.
            g.FillRectangle(headerBackBrush, cellStart + 1, rowTop + 1, cellWidth - 2, config.CellHeaderHeight);

            Rectangle cellHeader = new Rectangle(cellStart, rowTop, cellWidth, config.CellHeaderHeight);

            StringFormat cellHeaderFormat = new StringFormat();
            cellHeaderFormat.Alignment = StringAlignment.Far;
        
            string headerHtml = (string) cell["headerHtml"];
            Brush headerBrush = new SolidBrush(theme.HeaderFontColor);
            g.DrawString(headerHtml, theme.HeaderFont, headerBrush, cellHeader, cellHeaderFormat);
        }

        /// <summary>
        /// Cell mode uses a fixed MinCellHeight per row. Row mode adds up the real row heights,
        /// which grow with the number of event lines.
        /// </summary>
        private int GetRowTop(int index) {
            if (config.EventStackingMode == StackingMode.Cell) {
                return config.HeaderHeight + index * config.MinCellHeight;
            }
            else {
                int res = config.HeaderHeight;
                for (int i = 0; i < index; i++) {
                    res += _rows[i].GetHeight();
                }
                return res;
            }
        }

        /// <summary>
        /// The loop index i picks the header entry and is also the column it is drawn in. When
        /// weekends are hidden, the day FirstDay + i is computed and Saturday or Sunday indexes are
        /// skipped.
        /// </summary>
        private void DrawHeader(Graphics g) {
            List<Hashtable> headers = GetHeaders();

            for (int i = 0; i < headers.Count; i++ ) {
                Hashtable header = headers[i];

                if (!config.ShowWeekend) {
                    DateTime day = config.FirstDay.AddDays(i);
                    if (day.DayOfWeek == DayOfWeek.Saturday) {
                        continue;
                    }
                    if (day.DayOfWeek == DayOfWeek.Sunday) {
                        continue;
                    }
                }

                Color backColor = theme.HeaderBackColor;
                if (header["backColor"] != null) {
                    backColor = ColorTranslator.FromHtml((string) header["backColor"]);
                }

                DrawHeaderCell(g, i, backColor, (string) header["html"]);
            }

        }

        /// <summary>
        /// Builds the 7 days starting at config.FirstDay. Here "business" means not Saturday or
        /// Sunday; weekend days are dropped unless ShowWeekend is set. The "dddd" format gives the
        /// full weekday name in the current culture.
        /// </summary>
        internal List<Hashtable> GetHeaders() {
            List<Hashtable> list = new List<Hashtable>();
            for (int i = 0; i < 7; i++) {

                DateTime d = config.FirstDay.AddDays(i);

                bool business = d.DayOfWeek != DayOfWeek.Saturday && d.DayOfWeek != DayOfWeek.Sunday;

                if (business || config.ShowWeekend) {
                    Events.Month.BeforeHeaderRenderArgs e = new Events.Month.BeforeHeaderRenderArgs();
                    e.DayOfWeek = d.DayOfWeek;
                    e.BackgroundColor = ColorTranslator.ToHtml(theme.HeaderBackColor);
                    e.Html = d.ToString("dddd");

                    Hashtable cell = new Hashtable();
                    cell["backColor"] = e.BackgroundColor;
                    cell["html"] = e.Html;

                    list.Add(cell);
                }

            }

            return list;
        }

        /// <summary>
        /// Header cells occupy the band from y = 0 down to HeaderHeight, with their columns from
        /// GetCellStart and GetCellWidth and the text centred horizontally.
        /// </summary>
        private void DrawHeaderCell(Graphics g, int col, Color backColor, string innerHtml) {
            int top = 0;
            int height = config.HeaderHeight;
            int left = GetCellStart(col);
            int width = GetCellWidth(col);

            Rectangle outer = new Rectangle(left, top, width, height);

            Rectangle cellHeader = new Rectangle(left, top, width, height);

            StringFormat cellHeaderFormat = new StringFormat();
            cellHeaderFormat.Alignment = StringAlignment.Center;

            g.FillRectangle(new SolidBrush(backColor), outer);
            g.DrawRectangle(new Pen(theme.BorderColor, 1.0f), outer);
            g.DrawString(innerHtml, theme.HeaderFont, new SolidBrush(theme.HeaderFontColor), cellHeader, cellHeaderFormat);
        }

        /// <summary>
        /// An empty Width gives 1000px. "50%" is a share of 1000, so 500px; "600px" gives 600. A
        /// "%" value that fails to parse is then tried as "px", and any other value throws.
        /// </summary>
        private int GetWidth() {
            const int defaultWidth = 1000;
            if (String.IsNullOrEmpty(config.Width)) {
                return defaultWidth;
            }

            if (config.Width.Contains("%")) {
                Int32 percentage;
                bool parse = Int32.TryParse(config.Width.Replace("%", ""), out percentage);
                if (parse) {
                    return (defaultWidth * percentage) / 100;
                }
            }

            if (config.Width.Contains("px")) {
                Int32 pixels;
                bool parse = Int32.TryParse(config.Width.Replace("px", ""), out pixels);
                if (parse) {
                    return pixels;
                }
            }

            throw new ArgumentException("Unable to parse DayPilotMonthConfig.Width value. Use percentage ('100%') or pixels ('600px').");
        }

        /// <summary>
        /// Needs _rows to be prepared and to hold at least one row, since it indexes the last row
        /// directly.
        /// </summary>
        private int GetHeight() {
            int lastIndex = _rows.Count - 1;
            Row lastRow = _rows[lastIndex];

            return GetRowTop(lastIndex) + lastRow.GetHeight();
        }

        public void EventsFromEnumerable(IEnumerable Events, Data.EventFieldMappings mappings)
        {
            // Previous events are discarded first, so a null source leaves the exporter with no
            // events.
            Items = new List<Data.Event>();

            if (Events == null)
            {
                return;
            }

            // The sort fields are read from each item along with the event.
            mappings.SortFields = SortFields;
            // The loader gets the recurrence rule from DoBeforeEventRecurrence for each event,
            // plus the week start and the visible date range.
            Items = Data.EventDataLoader.Load(Events, mappings, e => DoBeforeEventRecurrence(e).Rule, config.ResolvedWeekStart, VisibleStart, VisibleEnd);
        }

        /// <summary>
        /// Builds recurrence args for the event with an empty string array; only its Rule is read
        /// by the loader.
        /// </summary>
        private Events.Month.BeforeEventRecurrenceArgs DoBeforeEventRecurrence(Data.Event ev) {
            return new Events.Month.BeforeEventRecurrenceArgs(ev, new string[0]);
        }

        private void PrepareEvents() {
            if (config.EventStackingMode == StackingMode.Cell) {
                PrepareEventsCells();
            }
            else {
                PrepareEventsRows();
            }
        }

        /// <summary>
        /// Copies the event's fields and adds render strings. The colours come from the theme as
        /// HTML strings and are parsed back with FromHtml when drawn; the title and inner text both
        /// come from e.Text.
        /// </summary>
        private ProcessedEvent GetProcessedEvent(Data.Event e) {
            Events.Month.BeforeEventRenderArgs args = new Events.Month.BeforeEventRenderArgs(e, new string[0]);

            args.BackgroundColor = ColorTranslator.ToHtml(theme.EventBackColor);
            args.Html = e.Text;
            args.ToolTip = e.Text;

            ProcessedEvent pe = new ProcessedEvent();
            pe.BackColor = args.BackgroundColor;
            pe.FontColor = ColorTranslator.ToHtml(theme.EventFontColor);
            pe.InnerHtml = args.Html;
            pe.AllDay = e.AllDay;
            pe.End = e.End;
            pe.ResourceId = e.ResourceId;
            pe.Start = e.Start;
            pe.Sort = e.Sort;
            pe.Tags = e.Tags;
            pe.Text = e.Text;
            pe.Id = e.Id;
            return pe;
        }

        private void PrepareEventsRows() {
            foreach (Data.Event e in Items) {
                // Events whose start is after their end are skipped; zero-length events are kept.
                if (e.Start > e.End) {
                    continue;
                }

                ProcessedEvent pe = GetProcessedEvent(e);

                foreach (Row r in _rows) {
                    // An event spanning several weeks is added to every row it overlaps and is
                    // clipped per row later.
                    if (r.BelongsHere(pe)) {
                        r.Events.Add(pe);
                    }
                }
            }

            int i = 0;
            foreach (Row r in _rows) {
                // The sort must happen before placement, because PutIntoLine is first-fit: events
                // placed earlier take the upper lines.
                r.Events.Sort(new Data.EventComparerCustom(SortFields.Directions));

                foreach (Data.Event e in r.Events) {
                    int startColumn = r.GetStartColumn(e);
                    int width = r.GetWidth(e);
                    // i is the row index that is stored in each part and later used by
                    // GetEventTop.
                    r.PutIntoLine(e, startColumn, width, i);
                }

                i++;
            }
        }

        public string EventSortExpression {
            get { return _eventSortExpression; }
            set {
                // An invalid value throws before anything is assigned, so the previous sort order
                // and expression stay in place.
                if (!Data.SortExpression.IsValid(value)) {
                    throw new ArgumentException("Invalid EventSortExpression format. Valid example: \"start asc, end desc\"");
                }
                SortFields = Data.SortExpression.Parse(value);

                _eventSortExpression = value;
            }
        }

        /// <summary>
        /// Builds a Cell for every day, with start StartDate + row * 7 + col, then assigns and
        /// sorts events per cell.
        /// </summary>
        private void PrepareEventsCells() {
            _cellEvents = new List<List<Cell>>();

            for (int col = 0; col < config.GetColCount(); col++) {
                List<Cell> cell = new List<Cell>();
                _cellEvents.Add(cell);
                for (int row = 0; row < config.GetRowCount(); row++) {
                    Cell c = new Cell();
                    c.Start = StartDate.AddDays(row*7 + col);
                    c.End = c.Start.AddDays(1);

                    cell.Add(c);
                }
            }

            foreach (Data.Event e in Items) {
                if (e.Start > e.End) {
                    continue;
                }

                ProcessedEvent pe = GetProcessedEvent(e);

                for (int col = 0; col < config.GetColCount(); col++) {
                    for (int row = 0; row < config.GetRowCount(); row++) {

                        Cell c = _cellEvents[col][row];
                        // An event goes only into the cell that holds its start, under the
                        // half-open [Start, End) test. A multi-day event is therefore listed on
                        // its first day only.
                        if (e.Start >= c.Start && e.Start < c.End) {
                            c.Events.Add(pe);
                        }

                    }
                }

            }

            for (int col = 0; col < config.GetColCount(); col++) {
                for (int row = 0; row < config.GetRowCount(); row++) {

                    Cell c = _cellEvents[col][row];
                    c.Events.Sort(new Data.EventComparerCustom(SortFields.Directions));
                }
            }
        }

        /// <summary>
        /// One day in cell mode; Events holds ProcessedEvent instances.
        /// </summary>
        private class Cell {
            internal DateTime Start;
            internal DateTime End;
            internal readonly List<Data.Event> Events = new List<Data.Event>();
        }

        /// <summary>
        /// One week row. Export links back to the exporter so GetHeight can read its config and
        /// LineHeight.
        /// </summary>
        private class Row {
            internal DateTime Start;
            internal DateTime End;
            internal MonthExporter Export;
            internal readonly List<Data.Event> Events = new List<Data.Event>();
            internal readonly List<Line> Lines = new List<Line>();

            /// <summary>
            /// This is a half-open overlap test against [Start, End), so an event ending exactly at
            /// the row's Start is excluded. A zero-length event that sits exactly on Start is the
            /// one exception that is kept.
            /// </summary>
            internal bool BelongsHere(Data.Event ev) {
                if (ev.End == ev.Start && ev.Start == Start) {
                    return true;
                }

                if (ev.End <= Start) {
                    return false;
                }

                if (ev.Start >= End) {
                    return false;
                }

                return true;
            }

            /// <summary>
            /// The part's start is clipped to the row start, so events from earlier weeks begin in
            /// column 0.
            /// </summary>
            private DateTime GetPartStart(Data.Event ev) {
                return Start > ev.Start ? Start : ev.Start;
            }

            /// <summary>
            /// The part's end is clipped to the row end.
            /// </summary>
            private DateTime GetPartEnd(Data.Event ev) {
                return End < ev.End ? End : ev.End;
            }

            internal int GetStartColumn(Data.Event ev) {
                DateTime partStart = GetPartStart(ev);
                return DaysDiff(Start, partStart);
            }

            /// <summary>
            /// Counts calendar-day steps between the two dates, ignoring time of day; it throws if
            /// first is after second. Example: Mon 23:00 to Tue 01:00 gives 1.
            /// </summary>
            private static int DaysDiff(DateTime first, DateTime second) {
                if (first > second) {
                    throw new ArgumentException("first must not be greater than second");
                }

                int days = 0;
                DateTime d1 = first.Date;
                DateTime d2 = second.Date;

                while (d1 < d2) {
                    d1 = d1.AddDays(1);
                    days++;
                }

                return days;
            }

            /// <summary>
            /// An end at exactly midnight does not take up the day it falls on. Example: Mon 00:00
            /// to Wed 00:00 gives DaysDiff 2, reduced to 1; Mon 10:00 to Mon 15:00 gives 0.
            /// </summary>
            private static int DaysSpan(DateTime first, DateTime second) {
                if (first == second) {
                    return 0;
                }

                int res = DaysDiff(first, second);
                if (second == second.Date) {
                    // events that end at midnight don't occupy the next day
                    res--;
                }
                return res;
            }

            /// <summary>
            /// Column count is the span plus 1. Example: Mon 00:00 to Wed 00:00 covers 2 columns
            /// (Mon and Tue), and a zero-length event covers 1.
            /// </summary>
            internal int GetWidth(Data.Event ev) {
                return DaysSpan(GetPartStart(ev), GetPartEnd(ev)) + 1;
            }

            /// <summary>
            /// First-fit: the part goes into the lowest line with free columns, or into a new line
            /// appended at index Lines.Count.
            /// </summary>
            internal void PutIntoLine(Data.Event ev, int colStart, int colWidth, int row) {

                for (int i = 0; i < Lines.Count; i++) {
                    Line l = Lines[i];
                    if (l.IsFree(colStart, colWidth)) {
                        l.AddEvent(ev, colStart, colWidth, row, i, this);
                        return;
                    }

                }

                Line line = new Line();
                line.AddEvent(ev, colStart, colWidth, row, Lines.Count, this);
                Lines.Add(line);
            }

            /// <summary>
            /// Height is the event lines plus the cell header, but at least MinCellHeight. Example:
            /// 3 lines with EventHeight 20 and CellHeaderHeight 16 give 82, so MinCellHeight 100
            /// wins.
            /// </summary>
            internal int GetHeight() {
                return Math.Max(Lines.Count * (Export.LineHeight() + LineSpace) + Export.config.CellHeaderHeight, Export.config.MinCellHeight);
            }

        }


        /// <summary>
        /// One horizontal band within a row; the parts in it never share a column.
        /// </summary>
        private class Line {
            private readonly List<EventPart> _events = new List<EventPart>();

            internal bool IsFree(int colStart, int colWidth) {

                foreach (EventPart e in _events) {
                    // Checks the inclusive column ranges for overlap. Example: an existing part at
                    // columns 2 to 4 blocks a new part starting at column 4.
                    if (colStart+colWidth-1 >= e.ColStart && colStart <= e.ColStart + e.ColWidth - 1) {
                        return false;
                    }
                }

                return true;
            }
            
            internal void AddEvent(Data.Event ev, int colStart, int colWidth, int row, int index, Row thisRow) {
                EventPart e = new EventPart();
                e.Ev = ev;
                e.ColStart = colStart;
                e.ColWidth = colWidth;
                e.Row = row;
                e.Line = index;
                e.ThisRow = thisRow;
                _events.Add(e);
            }

            internal List<EventPart> Events {
                get { return _events; }
            }
        }

        /// <summary>
        /// An event's piece within one row. StartsHere and EndsHere decide whether real times or
        /// "~" are drawn.
        /// </summary>
        private class EventPart {
            internal Data.Event Ev;
            internal int ColStart;
            internal int ColWidth;
            internal int Row;
            internal Row ThisRow;
            internal int Line;

            /// <summary>
            /// False when the event started before this row, as with a part continued from an
            /// earlier week.
            /// </summary>
            internal bool StartsHere {
                get { return ThisRow.Start <= Ev.Start; }
            }

            /// <summary>
            /// False when the event runs past this row's end.
            /// </summary>
            internal bool EndsHere {
                get { return ThisRow.End >= Ev.End; }
            }

        }

        /// <summary>
        /// Rows and cells store these as Data.Event, which is why DrawEvent and the time helpers
        /// can cast back to ProcessedEvent.
        /// </summary>
        private class ProcessedEvent : Data.Event {
            internal string InnerHtml;
            internal string BackColor;
            internal string FontColor;
        }

        /// <summary>
        /// Height of an event box plus one pixel; the line step in the layout adds LineSpace once
        /// more on top of this.
        /// </summary>
        private int LineHeight() {
            return config.EventHeight + LineSpace;
        }

        public DateTime VisibleStart {
            get {
                return config.FirstDay;
            }
        }

        /// <summary>
        /// With weekends shown, the visible range is all rows times 7 days. Otherwise it starts
        /// from Utils.Week.FirstDayOfWeek of the month's last day, steps back a week if that result
        /// equals the last day and falls on a weekend, moves forward past Saturday and Sunday, and
        /// ends 5 days later.
        /// </summary>
        public DateTime VisibleEnd {
            get {
                if (config.ShowWeekend) {
                    return VisibleStart.AddDays(config.GetRowCount() * 7);
                }
                DateTime lastDayOfMonth = config.FirstDayOfMonth.AddMonths(1).AddDays(-1);

                DateTime lastDay = Utils.Week.FirstDayOfWeek(lastDayOfMonth, config.ResolvedWeekStart);

                if (lastDay == lastDayOfMonth) {
                    if (lastDay.DayOfWeek == DayOfWeek.Saturday || lastDay.DayOfWeek == DayOfWeek.Sunday) {
                        lastDay = lastDay.AddDays(-7);
                    }
                }

                DateTime lastWorking = lastDay;
                while (lastWorking.DayOfWeek == DayOfWeek.Saturday || lastWorking.DayOfWeek == DayOfWeek.Sunday) {
                    lastWorking = lastWorking.AddDays(1);
                }
                return lastWorking.AddDays(5);
            }
        }

        /// <summary>
        /// Rows and cells are dated from the first visible day.
        /// </summary>
        private DateTime StartDate {
            get { return VisibleStart; }
        }

        private static DateTime GetStart(int year, int month, DayOfWeek weekStart) {
            DateTime firstDay = new DateTime(year, month, 1);
            return Utils.Week.FirstDayOfWeek(firstDay, weekStart);
        }
    }
}

/*
 * Renders a calendar configuration and a set of events into a GDI+ bitmap, which can be returned
 * directly or saved to a rewound memory stream. EventsFromEnumerable loads events into Items, and
 * every export then goes through _export. _export first calls LoadEventsToDays, which builds one
 * Day per column, lays out all-day events into Row and Line objects, and computes _maxEvents,
 * MinStart and MaxEnd. The sizing helpers (GetHeight, TotalHeaderHeight, Duration, VisibleStart)
 * read that shared state, so the load has to run before anything is measured or drawn. After
 * loading, the header, the all-day area and the corner are drawn straight onto the image. The
 * cells, hour labels and timed events are drawn into a separate full-height buffer that is then
 * cropped at ScrollPos.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Threading;
using DayPilot.Web.Mvc.Data;
using DayPilot.Web.Mvc.Enums;
using DayPilot.Web.Mvc.Enums.Calendar;
using DayPilot.Web.Mvc.Events.Calendar;
using DayPilot.Web.Mvc.Recurrence;
using DayPilot.Web.Mvc.Utils;

namespace DayPilot.Web.Mvc.Export
{
    /// <summary>
    /// Exports event calendar to an image (PNG/JPG/...)
    /// </summary>
    public class CalendarExporter {
        /// <summary>
        /// One Day per drawn column, either a calendar day or a leaf resource column. It is rebuilt
        /// by LoadEventsToDays on every export and stays null until the first export runs. Almost
        /// every drawing and sizing helper indexes into it.
        /// </summary>
        private List<Day> _days = null;

        /// <summary>
        /// Default theme, replaced only by the two-argument constructor.
        /// </summary>
        private CalendarExportTheme theme = new CalendarExportTheme();
        /// <summary>
        /// Default configuration, replaced by either of the parameterized constructors.
        /// </summary>
        private DayPilotCalendarConfig config = new DayPilotCalendarConfig();

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public CalendarExporter()
        {
        }

        /// <summary>
        /// Creates a new instance with the specified configuration.
        /// </summary>
        /// <param name="config">Configuration object</param>
        public CalendarExporter(DayPilotCalendarConfig config)
        {
            this.config = config;
        }

        /// <summary>
        /// Creates a new instance with the specified configuration and theme.
        /// </summary>
        /// <param name="config">Configuration object</param>
        /// <param name="theme">Export theme</param>
        public CalendarExporter(DayPilotCalendarConfig config, CalendarExportTheme theme)
        {
            this.theme = theme;
            this.config = config;
        }

        /// <summary>
        /// Source events set by EventsFromEnumerable. An exporter that was never given data exports
        /// an empty grid.
        /// </summary>
        private List<Event> Items = new List<Event>();

        /// <summary>
        /// Number of stacked all-day lines, read by AllDayHeaderHeight. In resources view it holds
        /// the largest all-day count of any column; otherwise it holds the number of Line objects
        /// in row.
        /// </summary>
        private int _maxEvents;
        /// <summary>
        /// All-day layout for non-resource views, built by PrepareEventsRows. It is not built in
        /// resources view.
        /// </summary>
        private Row row;

        private string _eventSortExpression;

       /// <summary>
       /// Gets or sets the event sorting expression. An SQL-like format should be used, e.g. "Start desc, Name asc".
       /// </summary>
       public string EventSortExpression
        {
            get { return _eventSortExpression; }
            set
            {
                // Validation runs before parsing, so an invalid expression throws and leaves both
                // SortFields and the stored string unchanged.
                if (!SortExpression.IsValid(value))
                {
                    throw new ArgumentException("Invalid EventSortExpression format. Valid example: \"start asc, end desc\"");
                }
                // The parsed fields matter more than the stored string: they are handed to the
                // mappings when events are loaded and passed as Directions to every Day.
                SortFields = SortExpression.Parse(value);
                _eventSortExpression = value;
            }
        }

        /// <summary>
        /// Empty by default. Assign EventSortExpression before calling EventsFromEnumerable,
        /// because the sort fields are copied into the mappings at load time.
        /// </summary>
        SortExpression SortFields = new SortExpression();

        /// <summary>
        /// Sets the data source.
        /// </summary>
        /// <param name="events">Enumerable data source. For example SqlDataReader.</param>
        /// <param name="mappings">Mapping between event calendar ID, Text, Start and End properties and database fields.</param>
        public void EventsFromEnumerable(IEnumerable events, EventFieldMappings mappings)
        {
            // Items is reset before the null check, so passing null clears any previously loaded
            // events instead of keeping them.
            Items = new List<Event>();
            if (events == null)
            {
                return;
            }

            mappings.SortFields = SortFields;   // preparation needed by the mapping logic
            // The load window runs from StartDate to StartDate plus Days and uses
            // ResolvedWeekStart, all evaluated now. ViewType, StartDate, Days and WeekStarts must
            // therefore be configured before this call; changing them afterwards does not reload
            // the events. The recurrence rule for each event comes from DoBeforeEventRecurrence.
            Items = EventDataLoader.Load(events, mappings, e => DoBeforeEventRecurrence(e).Rule, ResolvedWeekStart, StartDate, StartDate.AddDays(Days));
        }

        /*
         * Common
         */

        internal DayOfWeek ResolvedWeekStart
        {
            get
            {
                // Maps the configured enum onto DayOfWeek. Auto takes the first day of the week
                // from the current thread's culture at the moment of the call, so the same config
                // can resolve differently on threads with different cultures.
                switch (config.WeekStarts)
                {
                    case WeekStarts.Sunday:
                        return DayOfWeek.Sunday;
                    case WeekStarts.Monday:
                        return DayOfWeek.Monday;
                    case WeekStarts.Tuesday:
                        return DayOfWeek.Tuesday;
                    case WeekStarts.Wednesday:
                        return DayOfWeek.Wednesday;
                    case WeekStarts.Thursday:
                        return DayOfWeek.Thursday;
                    case WeekStarts.Friday:
                        return DayOfWeek.Friday;
                    case WeekStarts.Saturday:
                        return DayOfWeek.Saturday;
                    case WeekStarts.Auto:
                        return Thread.CurrentThread.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
                    default:
                        throw new ArgumentOutOfRangeException("This WeekStarts value is not supported (" + config.WeekStarts + ").");
                }
            }
        }

        /// <summary>
        /// Resolves config.Width to pixels. An empty value gives 1000, a percentage is taken
        /// relative to 1000, a "px" value is used as is, and anything else throws. GetColumnWidth
        /// calls this repeatedly, so the string is parsed many times per export.
        /// </summary>
        private int GetWidth()
        {
            const int defaultWidth = 1000;

            if (String.IsNullOrEmpty(config.Width))
            {
                return defaultWidth;
            }
            if (config.Width.Contains("%"))
            {
                // width in percent
                int w;
                // Every '%' is removed before parsing. If parsing fails, the value falls through
                // to the "px" check and then to the exception.
                bool success = Int32.TryParse(config.Width.Replace("%", ""), out w);
                if (success)
                {
                    // Integer arithmetic truncates: "33%" gives 1000 * 33 / 100 = 330, and "150%"
                    // gives 1500.
                    return defaultWidth * w / 100;
                }
            }
            if (config.Width.Contains("px"))
            {
                // width in pixels
                int w;
                bool success = Int32.TryParse(config.Width.Replace("px", ""), out w);
                if (success)
                {
                    return w;
                }
            }

            throw new ArgumentException("Unable to parse DayPilotCalendarConfig.Width value. Use percentage ('100%') or pixels ('600px').");
        }

        /// <summary>
        /// Total image height. The extra 2 pixels are the top and bottom outer border. The header
        /// part includes the all-day area when it is shown.
        /// </summary>
        private int GetHeight()
        {
            int scrollHeight = GetScrollHeight();

            if (config.ShowHeader)
            {
                return TotalHeaderHeight + scrollHeight + 2;
            }
            else
            {
                return scrollHeight + 2;
            }
        }

        /// <summary>
        /// Vertical pixel offset into the scroll-area buffer where cropping starts. It is zero for
        /// Full and BusinessHoursNoScroll, which show the whole range.
        /// </summary>
        private int ScrollPos {
            get {
                if ((config.HeightSpec != HeightSpec.Full) && (config.HeightSpec != HeightSpec.BusinessHoursNoScroll))
                {
                    int cellHeight = config.CellHeight;
                    int scrollHour = config.ScrollPositionHour ?? 0;

                    // Example: CellHeight 20, ScrollPositionHour 8 and CellDuration 30 give 160,
                    // then 9600, then 9600 / 30 = 320 px, which is sixteen 30-minute cells. The
                    // hour is multiplied before dividing by CellDuration, so a CellDuration that
                    // does not divide 60 still rounds only once.
                    int scrollTop = cellHeight * scrollHour;
                    int scrollMinutes = scrollTop * 60;

                    return scrollMinutes / config.CellDuration;

                }
                else
                {
                    return 0;
                }
            }
        }


        /// <summary>
        /// Creates a bitmap with exported calendar.
        /// </summary>
        /// <returns>A new Bitmap object.</returns>
        public Bitmap ExportBitmap()
        {
            // The caller owns the returned bitmap and is responsible for disposing it.
            return _export();
        }

        /// <summary>
        /// Creates export memory stream.
        /// </summary>
        /// <param name="format">Image format.</param>
        /// <returns>Memory stream.</returns>
        public MemoryStream Export(ImageFormat format)
        {
            // The bitmap is disposed here after saving. Only the stream is returned, and the
            // caller owns it.
            Bitmap img = ExportBitmap();
            var stream = new MemoryStream();
            img.Save(stream, format);
            img.Dispose();
            // Rewinding lets the caller read or copy the stream from the start without seeking
            // first.
            stream.Seek(0, System.IO.SeekOrigin.Begin);
            return stream;
        }

        /// <summary>
        /// Drawing order matters. Headers and the all-day area come first, then the corner, then
        /// the cropped scroll area, and finally the separators and outer border, which are drawn
        /// last so they sit on top of everything else.
        /// </summary>
        private Bitmap _export()
        {
            // This must run before GetWidth and GetHeight. Height depends on _maxEvents through
            // AllDayHeaderHeight, and, when HideFreeCells is set, on MaxEnd and MinStart through
            // Duration and VisibleStart.
            LoadEventsToDays();

            int width = GetWidth();
            int height = GetHeight();

            int headerHeight = TotalHeaderHeight;
            int hourWidth = config.HourWidth;

            // The image size comes from config only. Content that would land outside it is clipped
            // by GDI+ rather than enlarging the image.
            Bitmap image = new Bitmap(width, height);
            Graphics g = Graphics.FromImage(image);

            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

            // draw headers
            if (config.ShowHeader)
            {

                if (config.ViewType == ViewType.Resources)
                {
                    // draw levels
                    for (int level = 0; level < config.HeaderLevels; level++)
                    {
                        int levelNr = level + 1;

                        List<Column> columns = config.Columns.GetColumns(levelNr, false);

                        foreach (Column column in columns)
                        {
                            BeforeHeaderRenderArgs ea = new BeforeHeaderRenderArgs();
                            ea.Date = column.Date;
                            ea.Name = column.Name;
                            ea.ToolTip = column.Name;
                            ea.InnerHtml = column.Name;
                            ea.BackgroundColor = ColorTranslator.ToHtml(theme.HourNameBackColor);

                            // The hook returns nothing and changes nothing, so the args reach
                            // DrawHeaderRect exactly as filled in above.
                            DoBeforeHeaderRender(ea);

                            // The position within this level is what GetStartColumn and
                            // GetEndColumn expect; it is not a leaf-column index.
                            DrawHeaderRect(g, columns.IndexOf(column), levelNr, ea);

                        }
                    }

                }
                else
                {
                    // In non-resource views, each Day gets a single-level header cell with the
                    // same index as its column.
                    for (int i = 0; i < _days.Count; i++)
                    {
                        Day day = _days[i];

                        BeforeHeaderRenderArgs ea = new BeforeHeaderRenderArgs();
                        ea.Date = day.Start;
                        ea.Name = day.Name;
                        ea.ToolTip = day.Name;
                        ea.InnerHtml = day.Name;
                        ea.BackgroundColor = ColorTranslator.ToHtml(theme.HourNameBackColor);

                        DoBeforeHeaderRender(ea);

                        DrawHeaderRect(g, i, 1, ea);
                    }
                }
            }


            if (config.ShowAllDayEvents)
            {
                // The all-day background cells are drawn before any all-day event so the events
                // land on top of them.
                for (int i = 0; i < _days.Count; i++)
                {
                    DrawAllDayHeaderRect(g, i);
                }

                // Groups all-day items by their column index. Only the resources branch below
                // reads these buckets.
                var events = new List<Hashtable>[_days.Count];
                for (int i = 0; i < _days.Count; i++)
                {
                    events[i] = new List<Hashtable>();
                }

                List<Hashtable> allDayEvents = GetEventsAllDay();
                foreach (Hashtable e in allDayEvents)
                {
                    int dayIndex = (int)e["DayIndex"];
                    events[dayIndex].Add(e);
                }

                // Non-resource views draw from the Row and Line layout, where one part can span
                // several day columns. Resources view stacks each column's items independently.
                if (config.ViewType != ViewType.Resources)
                {
                    foreach (Line l in row.Lines)
                    {
                        foreach (EventPart part in l.Events)
                        {
                            DrawEventAllDayRow(g, part);
                        }
                    }
                }
                else
                {
                    // resources...
                    for (int i = 0; i < _days.Count; i++)
                    {
                        foreach (Hashtable e in events[i])
                        {
                            DrawEventAllDayCell(g, e, i, events[i].IndexOf(e));
                        }
                    }
                }

            }

            // Fills the block above the hour column, HourWidth wide and TotalHeaderHeight + 1
            // high. This area is not covered by the day headers, which start at HourWidth.
            DrawCorner(g);

            int marginTop;
            if (config.ShowHeader)
            {
                // The extra pixel leaves room for the horizontal separator drawn at marginTop.
                marginTop = headerHeight + 1;
            }
            else
            {
                marginTop = 0;
            }

            // draw events
            {
                // The buffer holds the full visible time range. The source rectangle starts
                // ScrollPos pixels down and is copied to just below the header. Any part that
                // extends past the bottom of the image is clipped.
                Image innerImage = GetScrollArea();
                Rectangle cropRect = new Rectangle(0, ScrollPos, width, height);

                g.DrawImage(innerImage, 0, marginTop + 1, cropRect, GraphicsUnit.Pixel);
                innerImage.Dispose();
            }


            // sep
            g.DrawLine(new Pen(theme.BorderColor), 0, marginTop, width - 1, marginTop);
            // Vertical separator between the hour column and the day columns, running the full
            // image height.
            g.DrawLine(new Pen(theme.BorderColor), hourWidth, 0, hourWidth, height - 1);
            // Outer border, inset by one pixel so the right and bottom edges stay inside the
            // bitmap.
            g.DrawRectangle(new Pen(theme.BorderColor), 0, 0, width - 1, height - 1);
            g.Dispose();

            return image;
        }

        private void DrawEventAllDayCell(Graphics g, Hashtable e, int column, int line)
        {
            int w = GetColumnWidth(column);

            // Days view always has one header level. Other views use the configured HeaderLevels.
            int levels = config.ViewType == ViewType.Days ? 1 : config.HeaderLevels;

            int left = GetColumnStartPx(column) + config.HourWidth + 2;
            int width = w - 4;

            int top = 1 + levels * (config.HeaderHeight + 1) + 2 + line * (config.AllDayEventHeight + 2);
            int height = config.AllDayEventHeight - 1;

            // A missing key converts to an empty string, and that yields Color.Empty, which is
            // replaced by white.
            Color bgColor = ColorTranslator.FromHtml(Convert.ToString(e["BackgroundColor"]));
            if (bgColor == Color.Empty)
            {
                bgColor = Color.White;
            }

            // The left and right markers are only set in some cases by GetEventsAllDay. When
            // missing, they convert to empty strings and draw nothing visible.
            string html = Convert.ToString(e["InnerHTML"]);
            string left_html = Convert.ToString(e["LeftInnerHTML"]);
            string right_html = Convert.ToString(e["RightInnerHTML"]);

            Rectangle evrectout = new Rectangle(left, top, width, height);
            // The text rectangle is one pixel lower and shorter than the filled box so the text
            // does not touch the top border.
            Rectangle evrect = new Rectangle(left, top + 1, width, height - 1);

            g.FillRectangle(new SolidBrush(bgColor), evrectout);

            StringFormat f = new StringFormat();
            f.Alignment = StringAlignment.Center;


            g.DrawString(html, theme.AllDayEventFont, new SolidBrush(theme.AllDayEventFontColor), evrect, f);

            Size left_size = Size.Ceiling(g.MeasureString(left_html, theme.AllDayEventFont));
            Size right_size = Size.Ceiling(g.MeasureString(right_html, theme.AllDayEventFont));

            // The markers are backed by the event color before being drawn in gray. Where centered
            // text runs under them, they stay readable.
            Rectangle r_left = new Rectangle(new Point(left + 2, top + 1), left_size);

            g.FillRectangle(new SolidBrush(bgColor), r_left);
            g.DrawString(left_html, theme.AllDayEventFont, new SolidBrush(Color.Gray), r_left);

            // The right marker is right-aligned by its measured width, with 2 pixels of padding
            // from the box edge.
            Rectangle r_right = new Rectangle(new Point(left + width - right_size.Width - 2, top + 1), right_size);

            g.FillRectangle(new SolidBrush(bgColor), r_right);
            g.DrawString(right_html, theme.AllDayEventFont, new SolidBrush(Color.Gray), r_right);

            // The border is drawn last so the marker fills cannot cover it.
            g.DrawRectangle(new Pen(theme.AllDayEventBorderColor), evrectout);


        }

        /// <summary>
        /// Draws one part of an all-day event in non-resource views. The part can span ColWidth day
        /// columns starting at ColStart, on the line chosen by Row.PutIntoLine.
        /// </summary>
        private void DrawEventAllDayRow(Graphics g, EventPart e)
        {
            int margin = 2;

            // Row.Events only ever receives ProcessedEvent instances from PrepareEventsRows, which
            // is what makes this cast hold.
            ProcessedEvent ev = (ProcessedEvent) e.Ev;

            int levels = config.ViewType == ViewType.Days ? 1 : config.HeaderLevels;

            int left = GetColumnStartPx(e.ColStart) + config.HourWidth + margin;
            // Width is the summed pixel width of the first ColWidth columns, minus both margins.
            // Example: columns of 200 px and ColWidth 2 give 400 - 4 = 396.
            int width = GetColumnStartPx(e.ColWidth) - 2 * margin;

            int top = 1 + levels * (config.HeaderHeight + 1) + 2 + e.Line * (config.AllDayEventHeight + 2);
            int height = config.AllDayEventHeight - 1;

            Color bgColor = ColorTranslator.FromHtml(ev.BackColor);
            if (bgColor == Color.Empty)
            {
                bgColor = Color.White;
            }

            string html = ev.InnerHTML;
            // "~" marks a part that continues beyond the row's date range on that side. StartsHere
            // and EndsHere compare the event against the row bounds.
            string left_html = e.StartsHere ? "" : "~";
            string right_html = e.EndsHere ? "" : "~";

            Rectangle evrectout = new Rectangle(left, top, width, height);
            Rectangle evrect = new Rectangle(left, top + 1, width, height - 1);

            g.FillRectangle(new SolidBrush(bgColor), evrectout);

            StringFormat f = new StringFormat();
            f.Alignment = StringAlignment.Center;


            g.DrawString(html, theme.AllDayEventFont, new SolidBrush(theme.AllDayEventFontColor), evrect, f);

            Size left_size = Size.Ceiling(g.MeasureString(left_html, theme.AllDayEventFont));
            Size right_size = Size.Ceiling(g.MeasureString(right_html, theme.AllDayEventFont));

            Rectangle r_left = new Rectangle(new Point(left + 2, top + 1), left_size);

            g.FillRectangle(new SolidBrush(bgColor), r_left);
            g.DrawString(left_html, theme.AllDayEventFont, new SolidBrush(Color.Gray), r_left);

            Rectangle r_right = new Rectangle(new Point(left + width - right_size.Width - 2, top + 1), right_size);

            g.FillRectangle(new SolidBrush(bgColor), r_right);
            g.DrawString(right_html, theme.AllDayEventFont, new SolidBrush(Color.Gray), r_right);

            g.DrawRectangle(new Pen(theme.AllDayEventBorderColor), evrectout);


        }

        /// <summary>
        /// Converts a column's index within one header level into the index of its first leaf
        /// column by adding up the leaf counts of the columns before it. Example: siblings with 2
        /// and 3 leaves give column 1 a start of 2. If the index is not found, the result is the
        /// total leaf count minus one.
        /// </summary>
        private int GetStartColumn(int column, int level)
        {
            int i = 0;
            List<Column> cols = config.Columns.GetColumns(level, false);

            foreach (Column col in cols)
            {
                if (cols.IndexOf(col) == column)
                {
                    return i;
                }

                i += col.GetChildrenCount(config.HeaderLevels);
            }

            return i - 1;
        }

        /// <summary>
        /// Last leaf column covered by the column. Example: start 2 with 3 leaves gives 4.
        /// </summary>
        private int GetEndColumn(int column, int level)
        {
            int start = GetStartColumn(column, level);
            List<Column> cols = config.Columns.GetColumns(level, false);

            int span = cols[column].GetChildrenCount(config.HeaderLevels);

            return start + span - 1;
        }


        /// <summary>
        /// Draws one header cell. In resources view it spans from its first to its last leaf
        /// column; in other views it covers exactly one column.
        /// </summary>
        private void DrawHeaderRect(Graphics g, int column, int level, BeforeHeaderRenderArgs ea)
        {
            int margin = 2;

            int start = (config.ViewType == ViewType.Resources) ? GetStartColumn(column, level) : column;
            int end = (config.ViewType == ViewType.Resources) ? GetEndColumn(column, level) : column;

            int border = 1;

            int left = config.HourWidth;

            // Left edge is the hour column plus the widths of all leaf columns before the start
            // column.
            for (int i = 0; i < start; i++)
            {
                left += GetColumnWidth(i);
            }

            int top = 0;
            if (level > 1)
            {
                // For level 2 or deeper this works out to (level - 1) * (HeaderHeight + 1).
                // Example: HeaderHeight 20 at level 2 gives 21, so adjacent levels share a border
                // line.
                top = border + (level - 1) * (config.HeaderHeight + 1) - 1;
            }

            // The extra pixel makes each cell's border overlap the next level's top border.
            int height = config.HeaderHeight + 1;

            int width = 0;
            for (int i = start; i <= end; i++)
            {
                width += GetColumnWidth(i);
            }

            Rectangle rect = new Rectangle(left, top, width, height);
            // The text rectangle is inset by the margin on the left and top only.
            Rectangle rect2 = new Rectangle(left + margin, top + margin, width - margin, height - margin);
            

            StringFormat f = new StringFormat();
            f.Alignment = StringAlignment.Center;

            // An empty color string falls back to the theme color. A parsed empty color falls back
            // to white.
            Color nameColor = String.IsNullOrEmpty(ea.BackgroundColor) ? theme.HourNameBackColor : ColorTranslator.FromHtml(ea.BackgroundColor);
            if (nameColor == Color.Empty)
            {
                nameColor = Color.White;
            }

            g.FillRectangle(new SolidBrush(nameColor), rect);
            g.DrawRectangle(new Pen(theme.BorderColor), rect);

            g.DrawString(ea.InnerHtml, theme.HeaderFont, new SolidBrush(theme.HeaderFontColor), rect2, f);
        }

        /// <summary>
        /// Horizontal pixel start of a column, not counting the hour column. Only the columns
        /// before it are summed, so the larger last column never shifts any start.
        /// </summary>
        private int GetColumnStartPx(int column)
        {
            int x = 0;
            for (int i = 0; i < column; i++)
            {
                x += GetColumnWidth(i);
            }
            return x;
        }

        /// <summary>
        /// Background of the all-day area for one column, placed directly below the header levels.
        /// </summary>
        private void DrawAllDayHeaderRect(Graphics g, int column)
        {
            int height = AllDayHeaderHeight + 1;
            int width = GetColumnWidth(column);

            int levels = config.ViewType == ViewType.Days ? 1 : config.HeaderLevels;

            int w = GetColumnWidth(0);

            // Multiplying by the first column's width gives the same result as GetColumnStartPx,
            // because only the last column differs in width.
            int x = column * w + config.HourWidth;

            int y = levels*(config.HeaderHeight + 1);

            Rectangle rect = new Rectangle(x, y, width, height);

            Color nameColor = theme.HourNameBackColor;
            if (nameColor == Color.Empty)
            {
                nameColor = Color.White;
            }

            g.FillRectangle(new SolidBrush(nameColor), rect);
            g.DrawRectangle(new Pen(theme.BorderColor), rect);
        }

        private void DrawCorner(Graphics g)
        {
            int left = 0;
            int top = 0;
            int height = TotalHeaderHeight + 1;
            int width = config.HourWidth;

            Rectangle rect = new Rectangle(left, top, width, height);

            Color nameColor = theme.HourNameBackColor;
            if (nameColor == Color.Empty)
            {
                nameColor = Color.White;
            }

            g.FillRectangle(new SolidBrush(nameColor), rect);
            g.DrawRectangle(new Pen(theme.BorderColor), rect);
        }

        /// <summary>
        /// Height of the scroll-area buffer: every visible cell at full height.
        /// </summary>
        private int GetInnerHeight()
        {
            return GetCellCount() * config.CellHeight;
        }

        /// <summary>
        /// Renders the whole visible time range into a new bitmap that the caller must dispose. The
        /// cell grid comes first, then the hour labels in the hour column, then the timed events on
        /// top.
        /// </summary>
        private Image GetScrollArea()
        {
            int width = GetWidth();

            Bitmap buffer = new Bitmap(width, GetInnerHeight());
            Graphics g = Graphics.FromImage(buffer);
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

            for (int cell = 0; cell < GetCellCount(); cell++)
            {
                for (int day = 0; day < _days.Count; day++)
                {

                    // The flag is true for the last cell of each hour. Example: CellDuration 15
                    // gives 60 / 15 = 4, so cells 3, 7, 11 and so on.
                    DrawCell(g, day, cell, (cell + 1) % (60 / config.CellDuration) == 0);
                }
            }

            // Only whole hours get a label. The fractional part of the duration is dropped.
            int rows = (int)Math.Floor(Duration().TotalHours);

            for (int i = 0; i < rows; i++)
            {
                // header
                DrawRowHeader(g, i, i + VisibleStart.Hour);
            }

            DrawEvents(g);
            g.Dispose();

            return buffer;
        }

        /// <summary>
        /// Draws the hour label for one hour row of the scroll area. Example: CellHeight 20 and
        /// CellDuration 30 give 40 px per hour, so row 3 starts at 120 and is 39 px high, which
        /// leaves room for the divider line.
        /// </summary>
        private void DrawRowHeader(Graphics g, int row, int hourNr)
        {
            /*
             * Prepare
             */
            int left = 0;
            int top = row * config.CellHeight * 60 / config.CellDuration;
            int height = config.CellHeight * 60 / config.CellDuration - 1;

            int width = config.HourWidth;

            Color nameColor = theme.HourNameBackColor;
            if (nameColor == Color.Empty)
            {
                nameColor = Color.White;
            }
            g.FillRectangle(new SolidBrush(nameColor), left, top, width, height);

            // The hour number is right-aligned 13 px short of the column edge, leaving space for
            // the small label, which is right-aligned across almost the full width and one pixel
            // lower.
            Rectangle rect = new Rectangle(left, top, width - 13, height);
            Rectangle rect2 = new Rectangle(left, top + 1, width - 1, height - 1);

            StringFormat f = new StringFormat();
            f.Alignment = StringAlignment.Far;

            // am is decided from the 24-hour value before any 12-hour conversion. Example: hourNr
            // 13 gives "1" and "PM", and hourNr 0 gives "12" and "AM".
            int t = hourNr%24;
            bool am = t/12 == 0;
            if (Utils.Hour.DetectTimeFormat(config.TimeFormat) == TimeFormat.Clock12Hours)
            {
                t = hourNr%12;
                if (t == 0)
                {
                    t = 12;
                }
            }

            g.DrawString(t.ToString(), theme.HourFont, new SolidBrush(theme.HourFontColor), rect, f);


            /*
             * "AM"/"PM"
             */
            string label = null;
            // The 24-hour format shows "00" as the small label; the 12-hour format shows AM or PM.
            if (Utils.Hour.DetectTimeFormat(config.TimeFormat) == TimeFormat.Clock24Hours)
            {
                label = "00";
            }
            else
            {
                if (am)
                {
                    label = "AM";
                }
                else
                {
                    label = "PM";
                }
            }

            g.DrawString(label, new Font(theme.HourFont.FontFamily, 7), new SolidBrush(theme.HourFontColor), rect2, f);

            g.DrawLine(new Pen(theme.HourNameBorderColor), left, top + height, left + width, top + height);
        }

        /// <summary>
        /// Turns each timed event part into a hashtable carrying its pixel geometry, cropped to the
        /// visible window of its day. rowstart is the day's date at VisibleStart.Hour, and rowend
        /// adds Duration(). Parts that lie entirely outside the window are skipped.
        /// </summary>
        private List<Hashtable> GetEvents()
        {
            List<Hashtable> result = new List<Hashtable>();

            foreach (Day day in _days)
            {
                foreach (Data.EventPart ep in day.eventParts)
                {
                    // crop the event part by the visible area time boundaries
                    DateTime rowstart = ep.Day.Start.Date.AddHours(VisibleStart.Hour);
                    DateTime rowend = rowstart.Add(Duration());
                    DateTime epstart = ep.BoxStart < rowstart ? rowstart : ep.BoxStart;
                    DateTime epend = ep.BoxEnd > rowend ? rowend : ep.BoxEnd;
                    if (epend - epstart < TimeSpan.Zero)
                    {
                        continue; // skip this part
                    }

                    // cell alignment
                    double top = Math.Floor((epstart - rowstart).TotalHours * ((config.CellHeight * 60) / config.CellDuration) + 1); // in pixels
                    double bottom = Math.Floor((epend - rowstart).TotalHours * ((config.CellHeight * 60) / config.CellDuration) + 1); // in pixels
                    double height = bottom - top;


                    if (height < 0)
                    {
                        continue; // skip this part
                    }

                    // barStart is the gap between the box top and the real event start. barBottom
                    // is the gap between the real end and the box bottom. Example: a 40 px box
                    // from 9:00 to 10:00 holding an event from 9:15 to 9:45 gives 10, 10 and a
                    // length of 40 - 20 - 1 = 19.
                    int barStart = (int)Math.Floor((ep.Start - epstart).TotalHours * ((config.CellHeight * 60) / config.CellDuration));
                    int barBottom = (int)Math.Floor((epend - ep.End).TotalHours * ((config.CellHeight * 60) / config.CellDuration));
                    int barLength = (int)Math.Floor(height - barStart - barBottom - 1);
                    barLength = Math.Max(barLength, 1);  // must be at least 1 high

                    BeforeEventRenderArgs args = DoBeforeEventRender(ep.Event);

                    // PartStart and PartEnd use the event's own times clipped to the window, not
                    // the cell-aligned box times.
                    DateTime start = ep.Start < rowstart ? rowstart : ep.Start;
                    DateTime end = ep.End > rowend ? rowend : ep.End;

                    Hashtable item = new Hashtable();
                    item["Value"] = args.Id;
                    item["Tag"] = ep.Event.Tags;
                    item["Start"] = args.Start;
                    item["End"] = args.End;
                    item["Text"] = args.Text;
                    item["Box"] = ep.UseBox;
                    item["PartStart"] = start;
                    item["PartEnd"] = end;

                    item["ToolTip"] = args.ToolTip;
                    item["InnerHTML"] = args.Html;
                    item["BackgroundColor"] = args.BackgroundColor;
                    // The column index comes from the Day's position in _days, which is the value
                    // DrawEvent later reads as DayIndex.
                    item["DayIndex"] = _days.IndexOf(day);

                    // Left and Width are percentages of the column from the overlap layout.
                    // DrawEvent converts them to pixels.
                    item["Left"] = ep.EvColumn.StartsAtPct; // percent
                    item["Top"] = (int) top; // pixels
                    item["Width"] = ep.EvColumn.WidthPct; // percent
                    item["Height"] = (int) height; // pixels
                    item["BarStart"] = barStart; // pixels
                    item["BarLength"] = barLength; // pixels
                    item["BarColor"] = args.DurationBarColor;

                    item["ClickEnabled"] = args.EventClickEnabled;
                    item["RightClickEnabled"] = args.EventRightClickEnabled;
                    item["MoveEnabled"] = args.EventMoveEnabled;
                    item["ResizeEnabled"] = args.EventResizeEnabled;
                    item["DeleteEnabled"] = args.EventDeleteEnabled;
                    item["ContextMenu"] = args.ContextMenuClientName;

                    item["CssClass"] = String.IsNullOrEmpty(args.CssClass) ? null : args.CssClass;
                    item["BackgroundImage"] = String.IsNullOrEmpty(args.BackgroundImage) ? null : args.BackgroundImage;
                    item["BackgroundRepeat"] = String.IsNullOrEmpty(args.BackgroundRepeat) ? null : args.BackgroundRepeat;

                    result.Add(item);
                }
            }

            return result;
        }

        private void DrawEvents(Graphics g)
        {
            List<Hashtable> events = GetEvents();
            foreach (Hashtable e in events)
            {
                DrawEvent(g, e);
            }

        }

        /// <summary>
        /// Places one timed event inside its column. Example: a 200 px column with
        /// ColumnMarginRight 20 gives w = 180; Left 50 and Width 50 then place it 90 px into the
        /// column with a width of 90 px. The integer division truncates.
        /// </summary>
        private void DrawEvent(Graphics g, Hashtable e)
        {
            int column = (int) e["DayIndex"];
            int w = GetColumnWidth(column) - config.ColumnMarginRight;

            // parameters
            int width = Convert.ToInt32(e["Width"]); // percent
            int top = Convert.ToInt32(e["Top"]); // pixels
            int left = Convert.ToInt32(e["Left"]); // percent

            int columnStart = GetColumnStartPx(column);

            // HourWidth is added because the scroll-area buffer also contains the hour column on
            // its left.
            int leftPx = columnStart + config.HourWidth + left * w / 100; // pixels
            int widthPx = w * width / 100; // pixels

            // These corrections move every box up 2 pixels and make it 1 pixel shorter than the
            // computed geometry.
            int topCorrection = -2;


            int heightCorrection = -1;

            int topPx = top + topCorrection; // pixels
            int heightPx = Convert.ToInt32(e["Height"]) + heightCorrection; // pixels

            // A missing or empty color gives Color.Empty, which is replaced by white.
            Color colorTemp = ColorTranslator.FromHtml(Convert.ToString(e["BackgroundColor"]));
            Color color = colorTemp != Color.Empty ? colorTemp : Color.White; // color

            string html = Convert.ToString(e["InnerHTML"]); // html
            int barStart = Convert.ToInt32(e["BarStart"]);   // pixels
            int barLength = Convert.ToInt32(e["BarLength"]); // pixels
            Color barColor = ColorTranslator.FromHtml(Convert.ToString(e["BarColor"]));

            // When the duration bar is shown, the text starts to the right of it.
            int textLeft = config.DurationBarVisible ? theme.DurationBarWidth : 0;

            Rectangle r = new Rectangle(leftPx, topPx, widthPx, heightPx);
            // The bar begins barStart pixels below the box top and is barLength high, so it marks
            // the event's real time span inside the cell-aligned box.
            Rectangle barRect = new Rectangle(leftPx + 1, topPx + barStart, theme.DurationBarWidth, barLength);
            Rectangle textRect = new Rectangle(leftPx + textLeft + 1, topPx, widthPx - textLeft - 1, heightPx);

            g.FillRectangle(new SolidBrush(color), r);

            if (config.DurationBarVisible)
            {
                g.FillRectangle(new SolidBrush(barColor), barRect);
                // This line separates the bar from the text area.
                g.DrawLine(new Pen(theme.EventBorderColor), leftPx + theme.DurationBarWidth + 1, topPx, leftPx + theme.DurationBarWidth + 1, topPx + heightPx);
            }

            g.DrawRectangle(new Pen(theme.EventBorderColor), r);

            g.DrawString(html, theme.EventFont, new SolidBrush(theme.EventFontColor), textRect);

        }

        /// <summary>
        /// Splits the width left over after the hour column evenly across the columns and gives the
        /// remainder to the last one. Example: width 1000, HourWidth 60 and 7 days give 940 / 7 =
        /// 134, and 136 for the last column. With no days in _days, the division throws
        /// DivideByZeroException.
        /// </summary>
        private int GetColumnWidth(int column)
        {
            int normalColumnWidth = (GetWidth() - config.HourWidth) / _days.Count;

            // last column in a week view contains the difference due to rounding
            if (column == _days.Count - 1)
            {
                normalColumnWidth += (GetWidth() - config.HourWidth) % _days.Count;
            }

            return normalColumnWidth;
        }

        /// <summary>
        /// Height of the visible scroll area. Fixed uses config.Height, Full uses every cell, and
        /// the BusinessHours variants use business hours times pixels per hour. Example: a span of
        /// 8 hours at 40 px/h gives 320. Any other HeightSpec throws.
        /// </summary>
        private int GetScrollHeight()
        {
            switch (config.HeightSpec)
            {
                case HeightSpec.Fixed:
                    return config.Height;
                case HeightSpec.Full:
                    int cellCount = GetCellCount();
                    return cellCount * config.CellHeight;
                case HeightSpec.BusinessHours:
                case HeightSpec.BusinessHoursNoScroll:
                    int businessHours = BusinessHoursSpan();
                    return businessHours * (config.CellHeight * 60 / config.CellDuration);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Number of business hours, which may wrap past midnight. Example: 22 to 6 gives 24 - 22 +
        /// 6 = 8. Equal begin and end hours give 0.
        /// </summary>
        private int BusinessHoursSpan()
        {
            if (config.BusinessBeginsHour > config.BusinessEndsHour)
            {
                return 24 - config.BusinessBeginsHour + config.BusinessEndsHour;
            }
            else
            {
                return config.BusinessEndsHour - config.BusinessBeginsHour;
            }
        }

        /// <summary>
        /// Whole cells in the visible duration, rounded down. Example: 24 hours with CellDuration
        /// 30 gives 48.
        /// </summary>
        private int GetCellCount()
        {
            return (int)Math.Floor(Duration().TotalMinutes / config.CellDuration);
        }

        /// <summary>
        /// Draws one grid cell. The background color comes from DoBeforeCellRender, which picks the
        /// business or non-business color. The cell is one pixel narrower than the column so the
        /// right border line fits.
        /// </summary>
        private void DrawCell(Graphics g, int column, int row, bool hourEndsHere)
        {
            int cellWidth = GetColumnWidth(0);
            int width = GetColumnWidth(column) - 1;

            int left = column * cellWidth + config.HourWidth + 1;
            int top = row * config.CellHeight;
            // The cell's start time is the Day's start plus whole cells. Day.Start already
            // includes the visible start hour, so these are absolute times that can be checked
            // against business hours.
            BeforeCellRenderArgs args = DoBeforeCellRender(_days[column].Start.AddMinutes(row * config.CellDuration), _days[column].Id, ColorTranslator.ToHtml(theme.BackColor), ColorTranslator.ToHtml(theme.NonBusinessBackColor));

            Color cellColor = ColorTranslator.FromHtml(args.BackgroundColor);
            if (cellColor == Color.Empty)
            {
                cellColor = Color.White;
            }

            g.FillRectangle(new SolidBrush(cellColor), left, top, width, config.CellHeight - 1);

            Pen p;
            if (hourEndsHere)
            {
                p = new Pen(theme.HourBorderColor, 1);
            }
            else
            {
                p = new Pen(theme.HourBorderColor, 1);
            }
            // Bottom line of the cell, drawn at its last pixel row.
            g.DrawLine(p, left, top + config.CellHeight - 1, left + width, top + config.CellHeight - 1);

            g.DrawLine(new Pen(theme.BorderColor, 1), left + width, top, left + width, top + config.CellHeight);

        }

        // gets all-day events
        private List<Hashtable> GetEventsAllDay()
        {
            // Builds one hashtable for each all-day part on each day, with moving and resizing
            // switched off. The left and right markers show a real start or end time on this day,
            // or "~" when the event runs past the day's bounds.
            List<Hashtable> result = new List<Hashtable>();

            foreach (Day day in _days)
            {
                foreach (Data.EventPart ep in day.allDayEvents)
                {

                    BeforeEventRenderArgs args = DoBeforeEventRender(ep.Event);
                    args.EventMoveEnabled = false;
                    args.EventResizeEnabled = false;

                    Hashtable item = new Hashtable();
                    item["Value"] = args.Id;
                    item["Tag"] = ep.Event.Tags;
                    item["Start"] = args.Start;
                    item["End"] = args.End;
                    item["Text"] = args.Text;
                    item["Box"] = ep.UseBox;

                    item["InnerHTML"] = args.Html;
                    item["BackgroundColor"] = args.BackgroundColor;

                    item["DayIndex"] = _days.IndexOf(day);

                    // Example: an event starting today at 10:30 gets "10:30". One starting at
                    // midnight today gets no left marker. One that started before this day gets
                    // "~".
                    if (ep.Event.Start.Date == day.Start.Date && ep.Event.Start.TimeOfDay > TimeSpan.Zero) // real start "time"? (start - 00:00)
                    {
                        item["LeftInnerHTML"] = String.Format("{0:HH:mm}", ep.Event.Start);
                    }
                    else if (ep.Event.Start < day.Start)
                    {
                        item["LeftInnerHTML"] = "~";
                    }

                    // The same rule applies to the end: a real end time on this day is shown as
                    // HH:mm, and an end after day.End gives "~".
                    if (ep.Event.End.Date == day.Start.Date && ep.Event.End.TimeOfDay > TimeSpan.Zero)
                    {
                        item["RightInnerHTML"] = String.Format("{0:HH:mm}", ep.Event.End);
                    }
                    else if (ep.Event.End > day.End)
                    {
                        item["RightInnerHTML"] = "~";
                    }


                    item["AllDay"] = true;

                    item["ToolTip"] = args.ToolTip;

                    item["ClickEnabled"] = args.EventClickEnabled;
                    item["RightClickEnabled"] = args.EventRightClickEnabled;
                    item["MoveEnabled"] = args.EventMoveEnabled;
                    item["ResizeEnabled"] = args.EventResizeEnabled;
                    item["DeleteEnabled"] = args.EventDeleteEnabled;
                    item["ContextMenu"] = args.ContextMenuClientName;

                    result.Add(item);
                }
            }
            return result;
        }

        /// <summary>
        /// Height of the header levels plus the one-pixel lines between them, plus the all-day area
        /// and its border when that area is shown. Example: two levels of 20 px give 41.
        /// </summary>
        private int TotalHeaderHeight
        {
            get
            {
                int headerHeight = config.HeaderLevels*config.HeaderHeight + config.HeaderLevels - 1;
                if (config.ShowAllDayEvents)
                {
                    return headerHeight + AllDayHeaderHeight + 1;
                }

                return headerHeight;
            }
        }

        /// <summary>
        /// Only the Hour of this value is read. It is the business start hour in
        /// BusinessHoursNoScroll mode and the day start hour otherwise.
        /// </summary>
        private DateTime VisibleStartHour
        {
            get
            {
                if (config.HeightSpec == HeightSpec.BusinessHoursNoScroll)
                {
                    return new DateTime(1900, 1, 1, config.BusinessBeginsHour, 0, 0);
                }
                else
                {
                    return new DateTime(1900, 1, 1, config.DayBeginsHour, 0, 0);
                }
            }
        }

        /// <summary>
        /// Rebuilds _days from config and Items, lays out the all-day events, and then computes
        /// MinStart and MaxEnd. Events are sorted first, by start time with longer events first.
        /// </summary>
        private void LoadEventsToDays()
        {
            _days = new List<Day>();

            // sort events
            Items.Sort(new EventComparer());

            if (config.ViewType == ViewType.Resources)
            {
                if (config.Columns == null)
                {
                    // Without columns, _days stays empty and MinStart and MaxEnd are not
                    // recomputed.
                    return;
                }

                // The leaf columns at the deepest header level become the Day objects.
                List<Column> cols = config.Columns.GetColumns(config.HeaderLevels, true);

                foreach (Column col in cols)
                {
                    DateTime colStart = StartDate;

                    // A column with its own date shows that date. Otherwise it shows StartDate.
                    if (col.Date != DateTime.MinValue)
                    {
                        colStart = col.Date;
                    }

                    // Each column covers the visible hours starting at VisibleStartHour, for
                    // CalendarDuration.
                    DateTime start = colStart.AddHours(VisibleStartHour.Hour);
                    DateTime end = start.Add(CalendarDuration());

                    Day day = new Day(start, end, col.Name, col.Id, config.CellDuration, col.ToolTip, SortFields.Directions);
                    day.UseEventBoxes = config.UseEventBoxes;

                    if (Items != null)
                    {
                        day.Load(Items);
                    }

                    _days.Add(day);
                }

                foreach (Day day in _days)
                {
                    if (day.allDayEvents.Count > _maxEvents)
                    {
                        _maxEvents = day.allDayEvents.Count;
                    }
                }
            }
            else
            {
                // One Day per calendar day starting at StartDate. The Day's name and tooltip are
                // both its start formatted with HeaderDateFormat.
                int days = Days;
                for (int i = 0; i < days; i++)
                {
                    DateTime tempstart = StartDate.AddDays(i);
                    DateTime start = tempstart.AddHours(VisibleStartHour.Hour);
                    DateTime end = start.Add(CalendarDuration());

                    Day day = new Day(start, end, start.ToString(config.HeaderDateFormat), null, config.CellDuration, start.ToString(config.HeaderDateFormat), SortFields.Directions);
                    day.UseEventBoxes = config.UseEventBoxes;

                    day.AllDayEnd = config.AllDayEnd;

                    if (Items != null)
                    {
                        day.Load(Items);
                        
                    }
                    _days.Add(day);
                }

                // The multi-day all-day layout is built only for non-resource views. Its line
                // count sets the height of the all-day area.
                PrepareEventsRows();
                _maxEvents = row.Lines.Count;

            }

            // VisibleStart and Duration depend on MinStart and MaxEnd when HideFreeCells is set.
            CalculateMinMax();
        }

        /// <summary>
        /// Largest distance in pixels from a day's start to its latest event end, taken across all
        /// days.
        /// </summary>
        internal int MaxEnd;
        /// <summary>
        /// Smallest distance in pixels from a day's start to its earliest event start, taken across
        /// all days.
        /// </summary>
        internal int MinStart;

        private void CalculateMinMax()
        {
            // MinStart starts at int.MaxValue and MaxEnd at 0, so with no days these starting
            // values are what remain.
            MinStart = int.MaxValue;
            MaxEnd = 0;
            foreach (Day t in _days)
            {
                int minPx = TimeToPixels(t.MinStart, t.Start);
                int maxPx = TimeToPixels(t.MaxEnd, t.Start);

                if (minPx < MinStart)
                {
                    MinStart = minPx;
                }

                if (maxPx > MaxEnd)
                {
                    MaxEnd = maxPx;
                }

            }
        }

        /// <summary>
        /// Example: CellHeight 20 and CellDuration 45 give 1200 / 45 = 26 px per hour after integer
        /// division, so 2.5 hours map to floor(65) = 65. Times before dayStart give negative
        /// values.
        /// </summary>
        private int TimeToPixels(DateTime time, DateTime dayStart)
        {
            return (int) Math.Floor((time - dayStart).TotalHours*((config.CellHeight * 60) / config.CellDuration));
        }

        /// <summary>
        /// Collects the all-day events that overlap the whole date range, sorts them, and places
        /// each one on the first line with free columns. A line only grows when no existing line
        /// fits.
        /// </summary>
        private void PrepareEventsRows()
        {
            row = new Row();
            row.Export = this;
            row.Start = StartDate;
            row.End = row.Start.AddDays(Days);

            foreach (Event e in Items)
            {
                // Only all-day events whose end is not before their start are laid out.
                if (e.AllDay && e.Start <= e.End)
                {

                    // The processed copy is created before the range check, so the render args are
                    // built for every qualifying all-day event.
                    ProcessedEvent p = GetProcessedEvent(e);
                    if (row.BelongsHere(p))
                    {
                        row.Events.Add(p);
                    }
                }

            }

            int c = 0;

            row.Events.Sort(new EventComparer());

            foreach (Event e in row.Events)
            {
                int colStart = row.GetStartColumn(e);
                int colWidth = row.GetWidth(e);

                row.PutIntoLine(e, colStart, colWidth, c);
            }

        }

        /// <summary>
        /// Copies an event into a ProcessedEvent carrying the resolved HTML and background color.
        /// The default color is the theme's all-day color, and the default HTML is the event text.
        /// </summary>
        private ProcessedEvent GetProcessedEvent(Event e)
        {
            BeforeEventRenderArgs d = new BeforeEventRenderArgs(e);
            d.BackgroundColor = ColorTranslator.ToHtml(theme.AllDayEventBackColor);
            d.Html = e.Text;
            d.ToolTip = e.Text;

            DoBeforeEventRender(d);

            ProcessedEvent p = new ProcessedEvent();
            p.BackColor = d.BackgroundColor;
            p.InnerHTML = d.Html;

            p.AllDay = e.AllDay;
            p.End = e.End;
            p.ResourceId = e.ResourceId;
            p.Start = e.Start;
            p.Sort = e.Sort;
            p.Tags = e.Tags;
            p.Text = e.Text;
            p.Id = e.Id;

            return p;
        }


        /// <summary>
        /// With HideFreeCells, the end of the range is extended at least to BusinessEndsHour.
        /// Example: MaxEnd 400, CellDuration 30 and CellHeight 20 give 600, then ceiling(600 / 60)
        /// = 10 hours. With DayBeginsHour 0 and BusinessEndsHour 18 that becomes 18, minus
        /// VisibleStart.Hour.
        /// </summary>
        private TimeSpan Duration()
        {
            if (config.HideFreeCells)
            {
                int cellCount = MaxEnd*config.CellDuration/config.CellHeight;
                int hours = (int) Math.Ceiling(cellCount/(double) 60);
                var hide = Math.Max(config.DayBeginsHour + hours, config.BusinessEndsHour);
                hours = hide - VisibleStart.Hour;
                return TimeSpan.FromHours(hours);
            }
            return CalendarDuration();
        }

        /// <summary>
        /// Length of one column's time range. With BusinessHoursNoScroll, equal business hours give
        /// 0. Otherwise equal day hours wrap to a full 24, for example 0 to 0. Begin hours later
        /// than end hours wrap past midnight.
        /// </summary>
        private TimeSpan CalendarDuration()
        {
            int hours;
            if (config.HeightSpec == HeightSpec.BusinessHoursNoScroll)
            {
                if (config.BusinessBeginsHour > config.BusinessEndsHour)
                {
                    hours = 24 - config.BusinessBeginsHour + config.BusinessEndsHour;
                }
                else
                {
                    hours = config.BusinessEndsHour - config.BusinessBeginsHour;
                }
            }
            else
            {
                if (config.DayBeginsHour >= config.DayEndsHour)
                {
                    hours = 24 - config.DayBeginsHour + config.DayEndsHour;
                }
                else
                {
                    hours = config.DayEndsHour - config.DayBeginsHour;
                }
            }
            return TimeSpan.FromHours(hours);
        }

        /// <summary>
        /// With HideFreeCells, the start moves forward to the hour of the earliest event but never
        /// past BusinessBeginsHour. Example: MinStart 360, CellDuration 30 and CellHeight 20 give
        /// 540, which is 9 hours; with DayBeginsHour 0 and BusinessBeginsHour 8 the start hour is
        /// 8.
        /// </summary>
        private DateTime VisibleStart
        {
            get
            {
                if (config.HideFreeCells)
                {
                    int cellCount = MinStart*config.CellDuration/config.CellHeight;
                    int hours = (int) Math.Floor(cellCount/(double) 60);
                    int hide = Math.Min(config.DayBeginsHour + hours, config.BusinessBeginsHour);
                    return new DateTime(1900, 1, 1, hide, 0, 0);
                }
                return VisibleStartHour;
            }
        }

        /// <summary>
        /// Multi-day date range holding the all-day events that overlap it and the lines those
        /// events are packed into.
        /// </summary>
        class Row
        {
            internal DateTime Start;
            internal DateTime End;

            internal CalendarExporter Export;

            /// <summary>
            /// A zero-length event exactly at the row start is accepted. Any other event belongs
            /// here when it overlaps the half-open range from Start to End.
            /// </summary>
            internal bool BelongsHere(Event ev)
            {
                if (ev.End == ev.Start && ev.Start == Start)
                {
                    return true;
                }

                if (ev.End <= Start)
                {
                    return false;
                }
                if (ev.Start >= End)
                {
                    return false;
                }
                return true;
            }

            internal DateTime GetPartStart(Event ev)
            {
                if (Start <= ev.Start)
                {
                    return ev.Start;
                }

                return Start;
            }

            internal DateTime GetPartEnd(Event ev)
            {
                if (End >= ev.End)
                {
                    return ev.End;
                }
                return End;
            }

            /// <summary>
            /// Column index is the number of calendar days from the row start to the clipped part
            /// start.
            /// </summary>
            internal int GetStartColumn(Event ev) {
                return DaysDiff(Start, GetPartStart(ev));
            }

            /// <summary>
            /// Counts date steps and ignores the time of day. Example: Monday 23:00 to Wednesday
            /// 01:00 gives 2. Throws when first is later than second.
            /// </summary>
            static int DaysDiff(DateTime first, DateTime second)
            {
                if (first > second)
                {
                    throw new ArgumentException("first must not be greater than second");
                }

                int i = 0;

                DateTime t1 = first.Date;
                DateTime t2 = second.Date;
                while (t1 < t2)
                {
                    t1 = t1.AddDays(1);
                    i++;
                }
                return i;
            }


            /// <summary>
            /// An end exactly at midnight does not occupy that day. Example: Monday 00:00 to
            /// Wednesday 00:00 gives 2 - 1 = 1. Equal times give 0.
            /// </summary>
            static int DaysSpan(DateTime first, DateTime second)
            {
                if (first == second)
                {
                    return 0;
                }

                int days = DaysDiff(first, second);
                if (second == second.Date)
                {
                    days -= 1;
                }

                return days;
            }

            /// <summary>
            /// Number of day columns the part covers. Example: Monday 00:00 to Wednesday 00:00
            /// covers Monday and Tuesday, which is 2.
            /// </summary>
            internal int GetWidth(Event ev)
            {
                return DaysSpan(GetPartStart(ev), GetPartEnd(ev)) + 1;
            }

            /// <summary>
            /// First-fit placement: the event goes on the lowest line with no overlap in its
            /// columns, or on a new line appended at the bottom.
            /// </summary>
            internal void PutIntoLine(Event ev, int colStart, int colWidth, int row)
            {
                for (int i = 0; i < Lines.Count; i++)
                {
                    Line line = Lines[i];
                    if (line.IsFree(colStart, colWidth))
                    {
                        line.AddEvent(ev, colStart, colWidth, row, i, this);
                        return;
                    }
                }

                // no line was free
                Line l = new Line();
                l.AddEvent(ev, colStart, colWidth, row, Lines.Count, this);
                Lines.Add(l);
            }

            internal List<Event> Events = new List<Event>();
            internal List<Line> Lines = new List<Line>();

        }

        /// <summary>
        /// One horizontal all-day line. The parts on it never share a column.
        /// </summary>
        class Line
        {
            // all columns start indexes are 0-based
            internal bool IsFree(int colStart, int colWidth)
            {
                foreach (EventPart e in events)
                {
                    // The test is a closed-range overlap. Example: a part at columns 1 to 2 blocks
                    // a new part at column 2 with width 1, because 2 >= 1 and 2 <= 2.
                    if (colStart + colWidth - 1 >= e.ColStart && colStart <= e.ColStart + e.ColWidth - 1)
                    {
                        return false;
                    }
                }
                return true;
            }

            /// <summary>
            /// index is the line's position in Row.Lines, which DrawEventAllDayRow uses to compute
            /// the vertical offset.
            /// </summary>
            internal void AddEvent(Event ev, int colStart, int colWidth, int row, int index, Row thisRow)
            {
                EventPart p = new EventPart();
                p.Ev = ev;
                p.ColStart = colStart;
                p.ColWidth = colWidth;
                p.ThisRow = thisRow;
                p.Line = index;
                events.Add(p);
            }


            internal List<EventPart> Events
            {
                get { return events; }
            }

            List<EventPart> events = new List<EventPart>();


        }

        /// <summary>
        /// Placement of one event on one line. StartsHere and EndsHere tell the drawing code
        /// whether to mark a continuation beyond the row's range.
        /// </summary>
        class EventPart
        {
            internal Event Ev;
            internal int ColStart;
            internal int ColWidth;
            internal Row ThisRow;
            internal int Line;

            internal bool StartsHere
            {
                get { return ThisRow.Start <= Ev.Start; }
            }

            internal bool EndsHere
            {
                get { return ThisRow.End >= Ev.End; }
            }
        }

        /// <summary>
        /// An event plus the resolved HTML and background color used when drawing all-day parts.
        /// </summary>
        class ProcessedEvent : Event
        {
            internal string InnerHTML;
            internal string BackColor;
        }


        /// <summary>
        /// Orders by start time, with the later end first when starts are equal, so longer events
        /// are placed before shorter ones that start at the same moment. A null on either side
        /// compares as equal.
        /// </summary>
        class EventComparer : IComparer<Event>
        {
            public int Compare(Event a, Event b)
            {
                if (a == null || b == null)
                {
                    return 0;
                }

                long start = (a.Start.Ticks - b.Start.Ticks);
                if (start != 0)
                {
                    return start > 0 ? 1 : -1;
                }

                // Example: when both start at 9:00 and b ends later, end is positive and 1 is
                // returned, which sorts a after b.
                long end = (b.End.Ticks - a.End.Ticks);
                if (end == 0)
                {
                    return 0;
                }
                return end > 0 ? 1 : -1;
            }
        }

        /// <summary>
        /// At least one line is always reserved. Each line takes AllDayEventHeight plus 2 pixels of
        /// gap, with one more gap at the bottom. Example: 2 lines of 25 give 50 + 6 = 56, which
        /// matches the 2 + line * (height + 2) offsets used when drawing.
        /// </summary>
        private int AllDayHeaderHeight
        {
            get
            {
                int maxLines = Math.Max(_maxEvents, 1);
                return maxLines * config.AllDayEventHeight + (maxLines + 1) * 2;
            }
        }

        #region Events

        /// <summary>
        /// Does nothing, so header args keep the values filled in by the caller.
        /// </summary>
        private void DoBeforeHeaderRender(BeforeHeaderRenderArgs ea)
        {
        }

        /// <summary>
        /// Returns the args unchanged.
        /// </summary>
        private BeforeEventRenderArgs DoBeforeEventRender(BeforeEventRenderArgs ea)
        {
            return ea;
        }

        /// <summary>
        /// Default args for a timed or all-day item, with the theme's duration-bar color and the
        /// event text used as its HTML.
        /// </summary>
        private BeforeEventRenderArgs DoBeforeEventRender(Data.Event epEvent)
        {
            BeforeEventRenderArgs ea = new BeforeEventRenderArgs(epEvent);
            ea.DurationBarColor = ColorTranslator.ToHtml(theme.DurationBarColor);
            ea.Html = ea.Text;

            return ea;
        }

        /// <summary>
        /// Builds cell args covering one CellDuration and chooses the business or non-business
        /// background from IsBusinessCell.
        /// </summary>
        private BeforeCellRenderArgs DoBeforeCellRender(DateTime start, string resource, string backColor, string nonBusinessBackColor)
        {
            BeforeCellRenderArgs args = new BeforeCellRenderArgs();

            args.Start = start;
            args.End = start.AddMinutes(config.CellDuration);
            args.ResourceId = resource;

            bool isBusiness = IsBusinessCell(start);
            args.IsBusiness = isBusiness;

            string backgroundColor = args.IsBusiness ? backColor : nonBusinessBackColor;

            args.BackgroundColor = backgroundColor;
            if (args.BackgroundColor == backgroundColor)
            {
                if (args.IsBusiness != isBusiness)
                {
                    args.BackgroundColor = args.IsBusiness ? backColor : nonBusinessBackColor;
                }
            }

            return args;
        }

        /// <summary>
        /// The loader reads Rule from these args for each event. Here they wrap the event without
        /// any change.
        /// </summary>
        private BeforeEventRecurrenceArgs DoBeforeEventRecurrence(Event ev)
        {
            return new BeforeEventRecurrenceArgs(ev);
        }

        /// <summary>
        /// When begin is earlier than end, only weekday hours in that range count as business.
        /// Otherwise the range wraps past midnight and applies to every day of the week. Example:
        /// 22 to 6 counts 23 and 3 but not 12. Equal begin and end hours count every hour.
        /// </summary>
        private bool IsBusinessCell(DateTime start)
        {
            if (config.BusinessBeginsHour < config.BusinessEndsHour)
            {
                return start.Hour >= config.BusinessBeginsHour && start.Hour < config.BusinessEndsHour && start.DayOfWeek != DayOfWeek.Saturday && start.DayOfWeek != DayOfWeek.Sunday;
            }
            
            if (start.Hour >= config.BusinessBeginsHour)
            {
                return true;
            }

            if (start.Hour < config.BusinessEndsHour)
            {
                return true;
            }

            return false;


        }

        #endregion

        #region Week approximation

        /// <summary>
        /// Week views snap the configured date back to the start of its week, using the
        /// working-week rule or ResolvedWeekStart. Other views use the configured date as is.
        /// </summary>
        private DateTime StartDate
        {
            get
            {
                switch (config.ViewType)
                {
                    case ViewType.WorkWeek:
                        return Week.FirstWorkingDayOfWeek(config.StartDate);
                    case ViewType.Week:
                        return Week.FirstDayOfWeek(config.StartDate, ResolvedWeekStart);
                    default:
                        return config.StartDate;
                }
            }
        }

        /// <summary>
        /// Day, Week and WorkWeek have fixed lengths of 1, 7 and 5. Other views use config.Days.
        /// </summary>
        private int Days
        {
            get
            {
                switch (config.ViewType)
                {
                    case ViewType.Day:
                        return 1;
                    case ViewType.Week:
                        return 7;
                    case ViewType.WorkWeek:
                        return 5;
                    default:
                        return config.Days;
                }
            }
        }
        #endregion
    }
}

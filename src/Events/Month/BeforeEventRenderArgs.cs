using DayPilot.Web.Mvc.Data;
using System;
using System.Collections.Generic;

namespace DayPilot.Web.Mvc.Events.Month
{
    /// <summary>
    /// Data for one month-view event, plus options a handler may set to change how the event is
    /// drawn.
    /// </summary>
    public class BeforeEventRenderArgs
    {

        public AreaCollection Areas { get; private set; }

        public string Id { get; private set; }

        public string Text { get; private set; }

        public DateTime Start { get; private set; }

        public DateTime End { get; private set; }

        public TagCollection Tag { get; private set; }

        /// <summary>
        /// tooltip text
        /// </summary>
        public string ToolTip { get; set; }

        /// <summary>
        /// content innerHTML
        /// </summary>
        [Obsolete("Use .Html instead.")]
        public string InnerHtml { get { return Html; } set { Html = value; } }

        /// <summary>
        /// content HTML
        /// </summary>
        public string Html { get; set; }

        /// <summary>
        /// CSS class for the event
        /// </summary>
        public string CssClass { get; set; }

        /// <summary>
        /// container background color
        /// </summary>
        public string BackgroundColor { get; set; }

        /// <summary>
        /// Event bubble HTML which is always visible
        /// </summary>
        [Obsolete("Use .BubbleHtml instead.")]
        public string StaticBubbleHtml { get { return BubbleHtml; } set { BubbleHtml = value; } }

        /// <summary>
        /// Event bubble HTML which is always visible
        /// </summary>
        public string BubbleHtml { get; set; }

        /// <summary>
        /// Event client-side DayPilot.Menu
        /// </summary>
        public string ContextMenuClientName { get; set; }

        /// <summary>
        /// Defines whether the event bar (vertical color bar on the left side) is visible.
        /// </summary>
        public bool EventBarVisible { get; set; }

        /// <summary>
        /// Defines the event bar color
        /// </summary>
        public string EventBarColor { get; set; }

        public string RecurrentMasterId { get; private set; }

        /// <summary>
        /// True only when the event belongs to a recurring series and also has its own id.
        /// </summary>
        public bool RecurrentException
        {
            get
            {
                return Recurrent && Id != null;
            }
        }

        public bool Recurrent
        {
            get
            {
                return RecurrentMasterId != null;
            }
        }

        public DataItemWrapper DataItem { get; private set; }

        internal BeforeEventRenderArgs(Event e, string[] tagFields)
        {
            // Areas has a private setter, so handlers add to this empty collection instead of
            // replacing it.
            this.Areas = new AreaCollection();
            this.Id = e.Id;
            this.Text = e.Text;
            this.Start = e.Start;
            this.End = e.End;
            this.DataItem = new DataItemWrapper(e.Source);
            if (e.Tags != null)
            {
                // Tag stays null for an event without tags, so handlers must check it before
                // reading.
                this.Tag = new TagCollection(tagFields, new List<string>(e.Tags));
            }
            this.RecurrentMasterId = e.RecurrentMasterId;
            // The event bar is shown unless a handler turns it off.
            this.EventBarVisible = true;
        }
    }
}

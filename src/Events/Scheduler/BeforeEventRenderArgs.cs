using System;
using System.Collections.Generic;
using System.Linq;
using DayPilot.Web.Mvc.Data;


using DayPilot.Web.Mvc.Enums;

using DayPilot.Web.Mvc.Json;
using DayPilot.Web.Mvc.Recurrence;
using Area = DayPilot.Web.Mvc.Data.Area;


namespace DayPilot.Web.Mvc.Events.Scheduler
{
    /// <summary>
    /// Event arguments for the OnBeforeRender event
    /// </summary>
    public class BeforeEventRenderArgs
    {
        /// <summary>
        /// Collection of event custom areas
        /// </summary>
        public AreaCollection Areas { get; private set; }

        /// <summary>
        /// Id of the event
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// Text of the event
        /// </summary>
        public string Text { get; private set; }

        /// <summary>
        /// Start date/time of the event.
        /// </summary>
        public DateTime Start { get; private set; }

        /// <summary>
        /// End date/time of the event.
        /// </summary>
        public DateTime End { get; private set; }

        /// <summary>
        /// Event resource (row) ID
        /// </summary>
        public string Resource { get; private set; }

        /// <summary>
        /// Event tag.
        /// </summary>
        public TagCollection Tag { get; private set; }

        /// <summary>
        /// The event tooltip displayed when the cursor is hovering over the event.
        /// </summary>
        public string ToolTip { get; set; }

        /// <summary>
        /// HTML content displayed in the event box.
        /// </summary>
        [Obsolete("Use .Html instead.")]
        public string InnerHtml { get { return Html; } set { Html = value; } }

        /// <summary>
        /// HTML content displayed in the event box.
        /// </summary>
        public string Html { get; set; }

        /// <summary>
        /// Color of the duration bar in the event box.
        /// 
        /// Format: HTML hex color in format #RRGGBB (e.g. "#ff0000" for red)
        /// </summary>
        public string DurationBarColor { get; set; }

        /// <summary>
        /// URL of the image in the duration bar in the event box.
        /// </summary>
        public string DurationBarImageUrl { get; set; }

        /// <summary>
        /// Color of the event box.
        /// 
        /// Format: HTML hex color in format #RRGGBB (e.g. "#ff0000" for red)
        /// </summary>
        public string BackgroundColor { get; set; }

        /// <summary>
        /// Client-side context menu object name.
        /// </summary>
        public string ContextMenuClientName { get; set; }

        /// <summary>
        /// CSS class name for the event box.
        /// </summary>
        public string CssClass { get; set; }

        /// <summary>
        /// CSS background image property for the event box.
        /// </summary>
        public string BackgroundImage { get; set; }

        /// <summary>
        /// CSS background repeat property for the event box.
        /// </summary>
        public string BackgroundRepeat { get; set; }

        /// <summary>
        /// Color of the event box border.
        /// 
        /// Format: HTML hex color in format #RRGGBB (e.g. "#ff0000" for red)
        /// </summary>
        public string BorderColor { get; set; }

        /// <summary>
        /// Event completeness (unfinished part will be marked with a yellow cross).
        /// </summary>
        public int PercentComplete { get; set; }

        /// <summary>
        /// Specifies if the event is clickable (useful with doubleClickHandling set to Manual).
        /// </summary>
        public bool EventClickEnabled { get; set; }

        /// <summary>
        /// Specifies if the event can be removed by the user (drag away or Delete button).
        /// </summary>
        public bool EventDeleteEnabled { get; set; }

        /// <summary>
        /// Specifies if the event can be resized by the user (drag bottom border).
        /// </summary>
        public bool EventResizeEnabled { get; set; }

        /// <summary>
        /// Specifies if the event can be moved by the user (drag).
        /// </summary>
        public bool EventMoveEnabled { get; set; }

        /// <summary>
        /// Specifies if the right-click event should be fired on this event.
        /// </summary>
        public bool EventRightClickEnabled { get; set; }

        /// <summary>
        /// Specifies if the double-click event should be fired on this event.
        /// </summary>
        public bool EventDoubleClickEnabled { get; set; }

        /// <summary>
        /// Specifies if the event can be moved by the user in the vertical direction (in "Resource" mode only).
        /// </summary>
        public bool EventMoveVerticalEnabled { get; set; }

        /// <summary>
        /// Specifies if the event can be moved by the user in the horizontal direction (in "Resource" mode only).
        /// </summary>
        public bool EventMoveHorizontalEnabled { get; set; }

        /// <summary>
        /// HTML content displayed in the event bubble.
        /// </summary>
        [Obsolete("Use .BubbleHtml instead.")]
        public string StaticBubbleHtml { get { return BubbleHtml; } set { BubbleHtml = value; } }

        /// <summary>
        /// HTML content displayed in the event bubble.
        /// </summary>
        public string BubbleHtml { get; set; }

        /// <summary>
        /// Set to false to prevent drawing of the event duration bar.
        /// </summary>
        public bool DurationBarVisible { get; set; }

        /// <summary>
        /// Text color of the event box.
        /// </summary>
        public string FontColor { get; set; }

        /// <summary>
        /// Data item object (data row) from the backend.
        /// </summary>
        public DataItemWrapper DataItem { get; private set; }

        /// <summary>
        /// Ignored.
        /// </summary>
        public string Container { get; set; }

        /// <summary>
        /// Ignored.
        /// </summary>
        public int? Line { get; set; }

        /// <summary>
        /// Ignored.
        /// </summary>
        public bool DedicatedLine { get; set; }

        /// <summary>
        /// Built only internally from an Event. The fields array is passed to TagCollection
        /// together with the event's tag values.
        /// </summary>
        internal BeforeEventRenderArgs(Event e, string[] fields)
        {
            // Areas is always non-null, so a handler can add areas without a null check.
            Areas = new AreaCollection();

            Id = e.Id;
            Text = e.Text;
            Start = e.Start;
            End = e.End;
            Resource = e.ResourceId;

            // Tag stays null when the event carries no tags, so handlers must check it before
            // reading.
            if (e.Tags != null)
            {
                // The tags are copied into a new list, so the TagCollection does not share the
                // event's array.
                Tag = new TagCollection(fields, new List<String>(e.Tags));

            }

            // Every interaction starts enabled, so a handler only has to switch off what it wants
            // to block.
            EventClickEnabled = true;
            EventDeleteEnabled = true;
            EventResizeEnabled = true;
            EventMoveEnabled = true;
            EventRightClickEnabled = true;
            EventDoubleClickEnabled = true;

            // These copy the value EventMoveEnabled has at this point, which is true. Setting
            // EventMoveEnabled later in a handler does not change them, so each must be set on its
            // own.
            EventMoveVerticalEnabled = this.EventMoveEnabled;
            EventMoveHorizontalEnabled = this.EventMoveEnabled;
            
            // The bar is drawn unless a handler clears this.
            DurationBarVisible = true;

            // A null master id means the event is not recurring; Recurrent and RecurrentException
            // both derive from this value.
            RecurrentMasterId = e.RecurrentMasterId;
            // DataItem wraps the event's source object, giving handlers access to the backend row.
            DataItem = new DataItemWrapper(e.Source);
        }

        /// <summary>
        /// Primary key of the recurrence master event if this is a recurring event/exception
        /// </summary>
        public string RecurrentMasterId { get; private set; }

        /// <summary>
        /// Property indicating if this is a recurring event exception
        /// </summary>
        public bool RecurrentException
        {
            get
            {
                // An occurrence counts as an exception only when it also has its own Id. One with
                // a master id but a null Id is recurring, but it is not an exception.
                return Recurrent && this.Id != null;
            }
        }

        /// <summary>
        /// Property indicating if this event is recurring
        /// </summary>
        public bool Recurrent
        {
            get
            {
                // This depends only on RecurrentMasterId, so it is true for plain occurrences and
                // for exceptions alike.
                return RecurrentMasterId != null;
            }
        }
    }



}

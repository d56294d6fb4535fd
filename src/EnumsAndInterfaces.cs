/*
 * Declares the shared vocabulary of the MVC calendar, scheduler, Gantt, month, navigator, bubble
 * and menu components, together with a few small contracts. It holds JSON value kinds and a
 * wrapper interface through which one object can act as a list, a dictionary or a single scalar.
 * It holds switch values that choose how each client interaction is handled, plus layout and
 * display settings, recurrence markers and theme hooks. It also defines the read-only view of a
 * component that a time-header builder needs. Nothing here runs code: every type is an enum or an
 * interface, so behaviour lives entirely in the implementers and in whatever code switches on
 * these values.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Security;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Mvc;
using System.Security.Cryptography;

namespace DayPilot.Web.Mvc.Json
{
    /// <summary>
    /// No member has an explicit value, so InArray is 0 and Value is 4, and default(Condition) is
    /// InArray; inserting or reordering members shifts every number after the change.
    /// </summary>
    internal enum Condition
    {
        InArray,
        
        InObject,
        
        NotAProperty,
        
        Property,
        
        Value
    }
    
    /// <summary>Specifies a JSON type.</summary>
    public enum JsonType {
        /// <summary>The JSON value has not been determined.</summary>
        None,

        /// <summary>A JSON object.</summary>
        Object,

        /// <summary>A JSON array.</summary>
        Array,

        /// <summary>A JSON string.</summary>
        String,

        /// <summary>A JSON number that represents an integer.</summary>
        Int,

        /// <summary>A JSON number that represents a 64-bit integer.</summary>
        Long,

        /// <summary>A JSON number that represents a double-precision floating-point number.</summary>
        Double,

        /// <summary>A JSON boolean.</summary>
        Boolean}

    /// <summary>Exposes a Type property for objects that can contain values of multiple types.</summary>
    internal interface IJsonWrapper : System.Collections.IList, System.Collections.Specialized.IOrderedDictionary, System.Collections.IDictionary, System.Collections.ICollection, System.Collections.IEnumerable
    {
        /// <summary>Gets a value that indicates whether the object represents a JSON array.</summary>
        bool IsArray {
            // Every flag is get-only; the only way this interface offers to change the kind is
            // SetJsonType or one of the typed setters.
            get;
        }

        /// <summary>Gets a value that indicates whether the object represents a JSON Boolean.</summary>
        bool IsBoolean {
            get;
        }

        /// <summary>Gets a value that indicates whether the object represents a JSON number that can be represented as a double-precision floating-point number.</summary>
        bool IsDouble {
            // Numbers are split across IsInt, IsLong and IsDouble, matching the three numeric
            // members of JsonType, so there is no single flag meaning any number and a caller must
            // test all three.
            get;
        }

        /// <summary>Gets a value that indicates whether the object represents a JSON number that can be represented as a 32-bit integer.</summary>
        bool IsInt {
            get;
        }

        /// <summary>Gets a value that indicates whether the object represents a JSON number that can be represented as a 64-bit integer.</summary>
        bool IsLong {
            get;
        }

        /// <summary>Gets a value that indicates whether the object represents a JSON object.</summary>
        bool IsObject {
            // There is no flag for JsonType.None; GetJsonType is the only member that can report
            // an undetermined value.
            get;
        }

        /// <summary>Gets a value that indicates whether the object represents a JSON string.</summary>
        bool IsString {
            get;
        }

        /// <summary>Retrieves the value as a Boolean.</summary>
        bool GetBoolean();

        /// <summary>Retrieves the value as a double-precision floating-point number.</summary>
        double GetDouble();

        /// <summary>Retrieves the value as a 32-bit integer.</summary>
        int GetInt();

        /// <summary>Retrieves the JSON type that has been assigned to the object.</summary>
        JsonType GetJsonType();

        /// <summary>Retrieves the value as a 64-bit integer.</summary>
        long GetLong();

        /// <summary>Retrieves the value as a .NET string.</summary>
        string GetString();
        

        /// <summary>Assigns a Boolean value to the object.</summary>
        void SetBoolean (bool val);

        /// <summary>Assigns a double-precision floating-point number to the object.</summary>
        void SetDouble (double val);

        /// <summary>Assigns a 32-bit integer number to the object.</summary>
        void SetInt (int val);

        /// <summary>Assigns a JSON type to the object.</summary>
        void SetJsonType (JsonType type);

        /// <summary>Assigns a 64-bit integer number to the object.</summary>
        void SetLong (long val);

        /// <summary>Assigns a string to the object.</summary>
        void SetString (string val);
    }
}
namespace DayPilot.Web.Mvc.Enums {
    /// <summary>
    /// None is the first member and therefore the value of default(CallBackUpdateType).
    /// </summary>
    public enum CallBackUpdateType {
        None,
        EventsOnly,
        Full,
        Auto
    }

    public enum DateTimeSpec {
        Date,
        DateTime
    }

    public enum EventHandling {
        JavaScript,
        CallBack,    
        Disabled
    }

    /// <summary>
    /// Has the same two members as the Gantt and Scheduler RowSelectChange enums, but they are
    /// distinct types and need a cast to convert.
    /// </summary>
    public enum EventSelectChange {
        Selected,
        Deselected
    }

    /// <summary>
    /// Minute through Year are 0 to 5 here and in TimeScale, so those six survive an integer cast
    /// between the enums; after that they diverge: GroupBy.None is 6 and Cell is 7, while
    /// TimeScale.CellDuration is 6 and Manual is 7, so a cast maps None to CellDuration.
    /// </summary>
    public enum GroupBy {
        Minute,
        Hour,
        Day,
        Week,
        Month,
        Year,
        None,
        Cell,
        Default
    }

    public enum LinkType {
        StartToStart,
        StartToFinish,
        FinishToStart,
        FinishToFinish
    }

    public enum MenuItemAction {
        NavigateUrl,
        JavaScript,
        CallBack
    }

    public enum MessageBarPosition {
        Top,
        Bottom
    }

    public enum NotifyCommitType {
        Immediate,
        Queue
    }

    public enum TextDirection {
        Auto,
        RTL,
        LTR
    }

    /// <summary>
    /// Auto is last, so it is 2 and the default is Clock12Hours rather than Auto.
    /// </summary>
    public enum TimeFormat {
        Clock12Hours,
        Clock24Hours,
        Auto
    }

    public enum TimeScale {
        Minute,
        Hour,
        Day,
        Week,
        Month,
        Year,
        CellDuration,
        Manual
    }

    public enum UseBoxes {
        Always,
        ShortEventsOnly,
        Never
    }

    /// <summary>
    /// Sunday through Saturday are 0 to 6, the same numbers as System.DayOfWeek, so a cast maps
    /// each day directly; Auto is 7, and casting it yields (DayOfWeek)7, which names no day.
    /// </summary>
    public enum WeekStarts {
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday,
        Auto
    }
}
namespace DayPilot.Web.Mvc.Data {
    /// <summary>
    /// None is 0, so an area whose action is never set gets None.
    /// </summary>
    public enum AreaAction {
        None,
        JavaScript,
        ContextMenu,
        ResizeEnd,
        ResizeStart,
        Move,
        Bubble,
        HoverMenu
    }

    /// <summary>
    /// Default is 0 in both alignment enums, so an unset alignment is Default rather than Center.
    /// </summary>
    public enum AreaHorizontalAlignment {
        Default,
        Center,
        Left,
        Right
    }

    public enum AreaVerticalAlignment {
        Default,
        Center,
        Top,
        Bottom
    }

    /// <summary>
    /// Hover is 0, so an unset visibility is Hover, not Visible.
    /// </summary>
    public enum AreaVisibility {
        Hover,
        Visible
    }
}
namespace DayPilot.Web.Mvc.Enums.Calendar {
    public enum ArrangementType {
        SideBySide,
        Cascade,
        Full
    }

    public enum ColWidthSpec {
        Auto,
        Fixed
    }

    public enum CornerShape {
        Regular,
        Rounded
    }

    /// <summary>
    /// The same name and members are declared again in the Gantt and Scheduler namespaces; the
    /// three are separate types, so a file importing more than one of those namespaces must qualify
    /// the name.
    /// </summary>
    public enum CrosshairType {
        Disabled,
        Full,
        Header
    }

    public enum DragArea {
        Top,
        Left,
        Full,
        Disabled
    }

    /// <summary>
    /// Also declared with identical members in the Scheduler namespace; values from the two do not
    /// convert without a cast.
    /// </summary>
    public enum EventTapAndHoldHandlingEnum
    {
        Move,
        ContextMenu
    }

    public enum ShadowType {
        Outline,
        Fill
    }

    public enum TimeRangeTapAndHoldHandlingEnum
    {
        Select,
        ContextMenu
    }
}
namespace DayPilot.Web.Mvc.Events {
    public enum EventSource {
        CallBack,
        Notify
    }
}
namespace DayPilot.Web.Mvc.Events.Calendar {
    /// <summary>
    /// The Scheduler enum of the same name orders its members differently: ContextMenu is 6 here
    /// but 4 there, and only the Scheduler one has RectangleSelect, so numeric values do not line
    /// up between them.
    /// </summary>
    public enum EventClickHandlingType {
        JavaScript,
        CallBack,
        Disabled,
        Edit,
        Select,
        Bubble,
        ContextMenu
    }

    public enum EventDeleteHandlingType {
        JavaScript,
        CallBack,
        Disabled
    }

    /// <summary>
    /// Edit is 3, Bubble 4 and Select 5 here, while the Month enum of this name has Select at 3 and
    /// Bubble at 4.
    /// </summary>
    public enum EventDoubleClickHandlingType {
        JavaScript,
        CallBack,
        Disabled,
        Edit,
        Bubble,
        Select,
    }

    public enum EventEditHandlingType {
        JavaScript,
        CallBack,
        Disabled
    }

    public enum EventHoverHandlingType {
        Bubble,        
        Disabled
    }

    public enum EventRightClickHandlingType {
        JavaScript,
        CallBack,
        Disabled,
        ContextMenu
    }

    public enum EventSelectHandlingType {
        JavaScript,
        CallBack,
        Disabled
    }

    public enum HeaderClickHandlingType {
        JavaScript,
        CallBack,
        Disabled
    }

    public enum TimeRangeDoubleClickHandlingType {
        JavaScript,
        CallBack,
        Disabled
    }

    public enum TimeRangeSelectedHandlingType {
        JavaScript,
        CallBack,
        Disabled
    }
}
namespace DayPilot.Web.Mvc.Enums.Bubble
{
    public enum BubblePosition
    {
        EventTop,
        Mouse
    }
}
namespace DayPilot.Web.Mvc.Enums.Gantt {
    /// <summary>
    /// Duplicates the Scheduler AutoScrollType member for member; Always is 0 and therefore the
    /// default.
    /// </summary>
    public enum AutoScrollType {
        Always,
        Disabled,
        Drag
    }

    public enum CellWidthSpec {
        Auto,
        Fixed
    }
    
    public enum CrosshairType {
        Disabled,
        Full,
        Header
    }
   
    /// <summary>
    /// Parent100Pct is 3 here and in the Scheduler HeightSpec because both have Max; the Month
    /// HeightSpec has no Max, so its Parent100Pct is 2.
    /// </summary>
    public enum HeightSpec {
        Auto,
        Fixed,
        Max,
        Parent100Pct
    }
    
    public enum RowCreateHandlingType {
        Enabled,
        Disabled,
        CallBack        
    }
    
    /// <summary>
    /// Forbidden is 3 and exists only in this enum; the Scheduler RowMovePosition stops at Child,
    /// which is 2.
    /// </summary>
    public enum RowMovePosition {
        Before,
        After,
        Child,
        Forbidden
    }
    
    public enum RowSelectChange {
        Selected,
        Deselected
    }
    
    public enum TaskGroupMode {
        Auto,
        Manual
    }
    
    /// <summary>
    /// Task is 0, so an unset task type is a plain task, not a group or milestone.
    /// </summary>
    public enum TaskType {
        Task,
        Milestone,
        Group
    }

    public enum UseEventBoxesType {
        Always,
        ShortEventsOnly,
        Never
    }
}
namespace DayPilot.Web.Mvc.Events.Gantt {
    /// <summary>
    /// Same members and order as the Scheduler LinkCreateHandlingType, so the numbers match even
    /// though the types differ.
    /// </summary>
    public enum LinkCreateHandlingType {
        Update,
        CallBack,
        Notify,
        Disabled
    }

    /// <summary>
    /// Enabled is 0 here where the Scheduler enum of this name has JavaScript at 0, and Select sits
    /// at 3 here but at 4 there.
    /// </summary>
    public enum RowClickHandlingType {
        Enabled,
        CallBack,
        Disabled,
        Select
    }

    public enum RowDoubleClickHandlingType {
        Enabled,
        CallBack,
        Disabled
    }

    public enum RowEditHandlingType {
        Update,
        CallBack,
        Disabled,
        Notify
    }

    public enum RowMoveHandlingType {
        Update,
        CallBack,
        Disabled,
        Notify
    }

    public enum RowSelectHandlingType {
        Update,
        CallBack,
        Disabled
    }

    /// <summary>
    /// CallBack comes first, so default(TaskClickHandlingType) is CallBack; most other Gantt
    /// handling enums start with Enabled or Update.
    /// </summary>
    public enum TaskClickHandlingType {
        CallBack,
        Enabled,
        Disabled,
        ContextMenu,
        Bubble       
    }

    public enum TaskDeleteHandlingType {
        Enabled,
        CallBack,
        Disabled
    }

    /// <summary>
    /// Also starts with CallBack, so its default is CallBack, unlike TaskDeleteHandlingType, whose
    /// default is Enabled.
    /// </summary>
    public enum TaskDoubleClickHandlingType {
        CallBack,
        Enabled,
        Disabled,
        Bubble
    }

    public enum TaskMoveHandlingType {
        Update,
        CallBack,
        Notify,
        Disabled
    }

    public enum TaskResizeHandlingType {
        Update,
        CallBack,
        Notify,
        Disabled
    }

    public enum TaskRightClickHandlingType {
        Enabled,
        CallBack,
        Disabled,
        ContextMenu
    }
}
namespace DayPilot.Web.Mvc.Enums.Month {
    public enum CornerShape {
        Regular,
        Rounded
    }

    public enum HeightSpec {
        Auto,
        Fixed,
        Parent100Pct
    }

    /// <summary>
    /// Top is 0 and Floats 2.
    /// </summary>
    public enum Layer {
        Top,
        Bottom,
        Floats
    }

    public enum ShadowType {
        Outline,
        Fill
    }

    public enum StackingMode {
        Row,
        Cell
    }

    public enum TextAlignment {
        Left,
        Center
    }

    /// <summary>
    /// ViewType and ViewTypeEnum below have the same members in the same order, so a cast between
    /// them keeps Month as 0 and Weeks as 1, but they are separate types and never convert
    /// implicitly.
    /// </summary>
    public enum ViewType {
        Month,
        Weeks
    }

    public enum ViewTypeEnum {
        Month,
        Weeks
    }
}
namespace DayPilot.Web.Mvc.Events.Month {
    public enum EventDeleteHandlingType {
        JavaScript,
        CallBack,
        Disabled
    }

    public enum EventDoubleClickHandlingType {
        JavaScript,
        CallBack,
        Disabled,
        Select,
        Bubble
    }

    public enum EventRightClickHandlingType {
        JavaScript,
        CallBack,
        Disabled,
        ContextMenu
    }

    public enum EventSelectHandlingType {
        JavaScript,
        CallBack,
        Disabled
    }

    public enum HeaderClickHandlingType {
        JavaScript,
        CallBack,
        Disabled
    }

    public enum TimeRangeDoubleClickHandlingType {
        JavaScript,
        CallBack,
        Disabled
    }

    public enum TimeRangeSelectedHandlingType {
        JavaScript,
        CallBack,
        Disabled
    }
}
namespace DayPilot.Web.Mvc.Enums.Navigator {
    public enum NavigatorSelectMode {
        Day,
        Week,
        Month
    }

    public enum RowsPerMonth {
        Auto,
        Six
    }

    /// <summary>
    /// Auto is 0 and the default; US is 1 and ISO8601 is 2.
    /// </summary>
    public enum WeekNumberAlgorithm {
        Auto,
        US,
        ISO8601
    }
}
namespace DayPilot.Web.Mvc.Events.Navigator {
    /// <summary>
    /// JavaScript is 0 here, so the default is JavaScript, not None, which is 1.
    /// </summary>
    public enum TimeRangeSelectedHandlingType {
        JavaScript,
        None,
        Bind
    }

    /// <summary>
    /// Same layout as the enum above except that the third member is CallBack instead of Bind.
    /// </summary>
    public enum VisibleRangeChangedHandlingType {
        JavaScript,
        None,
        CallBack
    }
}
namespace DayPilot.Web.Mvc.Enums.Scheduler {
    public enum AutoScrollType {
        Always,
        Disabled,
        Drag
    }

    public enum CellWidthSpec {
        Auto,
        Fixed
    }

    public enum CornerShape {
        Regular,
        Rounded
    }

    public enum CrosshairType {
        Disabled,
        Full,
        Header
    }

    public enum DragArea {
        Top,
        Left,
        Full,
        Disabled
    }

    /// <summary>
    /// Duration is 0 and therefore the default bar mode.
    /// </summary>
    public enum DurationBarMode {
        Duration,
        PercentComplete
    }

    public enum DynamicEventRenderingType {
        Disabled,
        Progressive
    }

    public enum EventTapAndHoldHandlingEnum
    {
        Move,
        ContextMenu
    }

    public enum HeightSpec {
        Auto,
        Fixed,
        Max,
        Parent100Pct
    }

    /// <summary>
    /// Auto is 0; DivBased is 1 and TableBased is 2.
    /// </summary>
    public enum LayoutType {
        Auto,
        DivBased,
        TableBased
    }

    public enum RowCreateHandlingType {
        Enabled,
        Disabled,
        CallBack        
    }

    /// <summary>
    /// Lacks the Forbidden member that the Gantt RowMovePosition has.
    /// </summary>
    public enum RowMovePosition {
        Before,
        After,
        Child
    }

    public enum RowSelectChange {
        Selected,
        Deselected
    }

    public enum SeparatorLayer {
        BelowEvents,
        AboveEvents
    }

    public enum UseEventBoxesType {
        Always,
        ShortEventsOnly,
        Never
    }

    public enum ViewType {
        Days,
        Resources,
        Gantt
    }
}
namespace DayPilot.Web.Mvc.Events.Scheduler {
    /// <summary>
    /// RectangleSelect is the last member, 7, and appears in no other click-handling enum here.
    /// </summary>
    public enum EventClickHandlingType {
        JavaScript,
        CallBack,
        Disabled,
        Edit,
        ContextMenu,
        Select,
        Bubble,
        RectangleSelect
    }

    public enum EventDeleteHandlingType {
        JavaScript,
        CallBack,
        Disabled
    }

    /// <summary>
    /// Stops at Bubble, 4; unlike the Calendar enum of this name there is no Select.
    /// </summary>
    public enum EventDoubleClickHandlingType {
        JavaScript,
        CallBack,
        Disabled,
        Edit,
        Bubble,
    }

    public enum EventEditHandlingType {
        JavaScript,
        CallBack,
        Disabled
    }

    public enum EventMoveHandlingType {
        JavaScript,
        CallBack,
        Notify,
        Disabled
    }

    public enum EventResizeHandlingType {
        JavaScript,
        CallBack,
        Notify,
        Disabled
    }

    public enum EventRightClickHandlingType {
        JavaScript,
        CallBack,
        Disabled,
        ContextMenu
    }

    public enum EventSelectHandlingType {
        JavaScript,
        CallBack,
        Disabled
    }

    public enum LinkCreateHandlingType {
        Update,
        CallBack,
        Notify,
        Disabled
    }

    /// <summary>
    /// Disabled is 0, so rectangle selection is off unless a value is set.
    /// </summary>
    public enum MultiSelectRectangleType {
        Disabled,
        Row,
        Free
    }

    public enum ResourceCollapseHandlingType
    {
        JavaScript,
        CallBack,
        Disabled
    }

    public enum ResourceExpandHandlingType
    {
        JavaScript,
        CallBack,
        Disabled
    }

    /// <summary>
    /// UseRowClickHandling is the only member whose name refers to a different setting,
    /// RowClickHandlingType.
    /// </summary>
    public enum ResourceHeaderClickHandlingType {
        JavaScript,
        CallBack,
        Disabled,
        UseRowClickHandling
    }

    public enum RowClickHandlingType {
        JavaScript,
        CallBack,
        Disabled,
        Edit,
        Select
    }

    public enum RowDoubleClickHandlingType {
        JavaScript,
        CallBack,
        Disabled,
        Edit,
        Select
    }

    public enum RowEditHandlingType {
        JavaScript,
        CallBack,
        Disabled
    }

    public enum RowMoveHandlingType {
        JavaScript,
        CallBack,
        Disabled
    }

    public enum RowSelectHandlingType {
        JavaScript,
        CallBack,
        Disabled
    }

    public enum ShadowType {
        Outline,
        Fill
    }

    public enum TimeRangeDoubleClickHandlingType {
        JavaScript,
        CallBack,
        Disabled
    }

    public enum TimeRangeSelectedHandlingType {
        JavaScript,
        CallBack,
        Disabled
    }
}
namespace DayPilot.Web.Mvc.Recurrence
{
    /// <summary>
    /// This is the only enum in the file with explicit numbers, so reordering its members does not
    /// change their values, but editing a number does; Deleted is 0 and therefore the default.
    /// </summary>
    internal enum RecurType
    {
        Deleted = 0,
        
        Modified = 1,
        
        Event = 2,
        
        None = 3
    }
}
namespace DayPilot.Web.Mvc.Themes.Calendar
{
    /// <summary>
    /// A calendar theme is an object handed the whole config through a single method; what it
    /// changes is up to each implementation.
    /// </summary>
    public interface ICalendarTheme
    {
        void Apply(DayPilotCalendarConfig config);
    }
}
namespace DayPilot.Web.Mvc.Themes.Menu
{
    /// <summary>
    /// Same single-method shape as the calendar theme, for menu configs.
    /// </summary>
    public interface IMenuTheme
    {
        void Apply(DayPilotMenuConfig config);
    }
}
namespace DayPilot.Web.Mvc.Themes.Month
{
    /// <summary>
    /// Same single-method shape, for month configs.
    /// </summary>
    public interface IMonthTheme
    {
        void Apply(DayPilotMonthConfig config);
    }
}
namespace DayPilot.Web.Mvc.Data
{
    /// <summary>
    /// Collects everything a time-header builder reads from its owner: two callbacks followed by
    /// get-only properties, so through this interface the builder can read the owner's state but
    /// cannot set it.
    /// </summary>
    internal interface ITimeHeaderParent
    {
        /// <summary>
        /// Returns nothing, so a handler can only pass its decisions back through the args object
        /// or through other state.
        /// </summary>
        void DoBeforeTimeHeaderRender(DayPilot.Web.Mvc.Events.Scheduler.BeforeTimeHeaderRenderArgs ea);
        /// <summary>
        /// Receives a cell's start, end and a visibility flag and returns whether the cell is kept;
        /// the rule is left to the implementer.
        /// </summary>
        bool DoIncludeCell(DateTime start, DateTime end, bool visible);
        /// <summary>
        /// VisibleStart and VisibleEnd are a separate pair from StartDate and EndDate, so an
        /// implementer must supply all four.
        /// </summary>
        DateTime VisibleStart { get; }
        bool DaysMode { get; }
        DateTime VisibleEnd { get; }
        DateTime StartDate { get; }
        TimeHeaderCollection TimeHeadersResolved { get; }
        DayPilot.Web.Mvc.Enums.GroupBy CellGroupBy { get; }
        string HourNameBackColor { get; }
        System.Globalization.DateTimeFormatInfo DateTimeFormatInfo { get; }
        bool ShowNonBusiness { get; }
        int BusinessBeginsHour { get; }
        int BusinessEndsHour { get; }
        System.Globalization.Calendar Calendar { get; }
        /// <summary>
        /// Typed as System.DayOfWeek, so unlike WeekStarts it cannot hold Auto.
        /// </summary>
        DayOfWeek ResolvedWeekStart { get; }
        DayPilot.Web.Mvc.Enums.TimeFormat TimeFormat { get; }
        /// <summary>
        /// Uses the TimeScale enum, while CellGroupBy above uses GroupBy; the two share only their
        /// first six numeric values.
        /// </summary>
        DayPilot.Web.Mvc.Enums.TimeScale Scale { get; }
        TimeCellCollection Timeline { get; }
        int CellWidth { get; }
        DateTime EndDate { get; }
        int CellDuration { get; }
        /// <summary>
        /// Exposed alongside the plain CellWidth value, so a consumer reads the width itself and
        /// whether it is fixed as two separate members.
        /// </summary>
        bool FixedCellWidth { get; }
    }
}

/*
 * Area holds an active area's position, alignment and content. ToHashtable turns these into a
 * hashtable for the JSON answer. Unset fields are left out: CallBackRequest.Put drops nulls and
 * empty strings, and alignments drop their Default value.
 */
using System;
using System.Collections;

namespace DayPilot.Web.Mvc.Data
{
    /// <summary>
    /// An active area inside an event, cell or header: a box placed by its edges or size that
    /// shows HTML and runs an action when clicked.
    /// </summary>
    [Serializable()]
    public class Area
    {
        public Area()
        {
            // These defaults mean an area built without settings still writes "None" as its action
            // and "Visible" as its visibility.
            Action = AreaAction.None;
            Visibility = AreaVisibility.Visible;
        }

        /// <summary>
        /// A null edge or size is left out of the JSON. Zero is still written, so Left = 0 gives
        /// "left": 0.
        /// </summary>
        public int? Left { get; set; }
        public int? Right { get; set; }
        public int? Top { get; set; }
        public int? Bottom { get; set; }
        public int? Width { get; set; }
        public int? Height { get; set; }
        public AreaHorizontalAlignment HorizontalAlignment { get; set; }
        public AreaVerticalAlignment VerticalAlignment { get; set; }
        public AreaVisibility Visibility { get; set; }
        public AreaAction Action { get; set; }
        public string JavaScript { get; set; }
        public string Menu { get; set; }
        public string Html { get; set; }
        public string CssClass { get; set; }
        public string BackColor { get; set; }

        internal Hashtable ToHashtable()
        {
            var result = new Hashtable();
            CallBackRequest.Put(result, "left", Left);
            CallBackRequest.Put(result, "right", Right);
            CallBackRequest.Put(result, "top", Top);
            CallBackRequest.Put(result, "bottom", Bottom);
            CallBackRequest.Put(result, "width", Width);
            CallBackRequest.Put(result, "height", Height);
            // A non-default alignment is written as its enum name in lower case.
            if (HorizontalAlignment != AreaHorizontalAlignment.Default)
            {
                result["horizontalAlignment"] = HorizontalAlignment.ToString().ToLower();
            }
            if (VerticalAlignment != AreaVerticalAlignment.Default)
            {
                result["verticalAlignment"] = VerticalAlignment.ToString().ToLower();
            }
            // Visibility and action are always written, as their enum names with the case
            // unchanged, unlike the alignments.
            result["visibility"] = Visibility.ToString();
            result["action"] = Action.ToString();
            // The script goes under the key "js". An empty string is dropped just as null is.
            CallBackRequest.Put(result, "js", JavaScript);
            CallBackRequest.Put(result, "menu", Menu);
            CallBackRequest.Put(result, "html", Html);
            CallBackRequest.Put(result, "cssClass", CssClass);
            CallBackRequest.Put(result, "backColor", BackColor);
            return result;
        }
    }
}

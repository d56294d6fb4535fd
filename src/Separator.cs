/*
 * Serializes separators for the client. SeparatorCollection.GetJson calls Separator.GetJson for
 * each item in list order. Each item gives its location as a sortable "s" string, such as
 * 2024-03-04T09:00:00, and adds a color only when one is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace DayPilot.Web.Mvc
{
    /// <summary>
    /// A vertical line drawn across the chart at a given time.
    /// </summary>
    [Serializable()]
    public class Separator
    {
        public Separator()
        {
        }

        public Separator(DateTime location, string color)
        {
            Location = location;
            Color = color;
        }

        public DateTime Location { get; set; }
        public string Color { get; set; }

        internal Hashtable GetJson()
        {
            var result = new Hashtable();
            result["location"] = Location.ToString("s");
            // A null or empty color leaves the key out rather than sending an empty value.
            if (!String.IsNullOrEmpty(Color))
            {
                result["color"] = Color;
            }
            return result;
        }
    }

    public class SeparatorCollection : List<Separator>
    {
        internal List<Hashtable> GetJson()
        {
            var result = new List<Hashtable>();
            foreach (Separator separator in this)
            {
                result.Add(separator.GetJson());
            }
            return result;
        }
    }
}

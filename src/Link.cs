using System;
using System.Collections;
using DayPilot.Web.Mvc.Enums;

namespace DayPilot.Web.Mvc
{
    /// <summary>
    /// Represents a connection between two tasks. To be used with <see cref="Links"/>.
    /// </summary>
    [Serializable()]
    public class Link
    {
        /// <summary>
        /// Creates a new empty instance of the <see cref="Link"/> class.
        /// </summary>
        public Link()
        {
            // New links default to finish-to-start. The two-argument constructor chains here, so
            // it gets the same default.
            Type = LinkType.FinishToStart;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="Link"/> class with the specified <code>From</code> and <code>To</code> properties.
        /// </summary>
        /// <param name="from">ID of the item where the link starts.</param>
        /// <param name="to">ID of the item where the link ends.</param>
        public Link(string from, string to) : this()
        {
            From = from;
            To = to;
        }

        /// <summary>
        /// ID of the link. Optional.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Source item ID.
        /// </summary>
        public string From { get; set; }

        /// <summary>
        /// Destination item ID.
        /// </summary>
        public string To { get; set; }

        /// <summary>
        /// Link type (start-to-start, start-to-finish, finish-to-start, finish-to-finish).
        /// </summary>
        public LinkType Type { get; set; }

        /// <summary>
        /// The link-related record as loaded from the data source.
        /// </summary>
        public object DataItem { get; set; }

        /// <summary>
        /// Type is sent as its enum name (e.g. "FinishToStart"), not as a number. DataItem is not
        /// sent. Id is null unless it was set.
        /// </summary>
        internal Hashtable ToJson()
        {
            var result = new Hashtable();
            result["id"] = Id;
            result["from"] = From;
            result["to"] = To;
            result["type"] = Type.ToString();
            return result;
        }
    }
}

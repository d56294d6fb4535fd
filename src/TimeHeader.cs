/*
 * Serializes time header rows and timeline cells for the client. TimeHeaderCollection gives a JSON
 * array in which each row carries only its GroupBy name. TimeCellCollection gives a list of each
 * cell's hashtable, in list order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DayPilot.Web.Mvc.Enums;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc
{
    /// <summary>
    /// One row of the time header: the timeline cells grouped by GroupBy.
    /// </summary>
    [Serializable()]
    public class TimeHeader
    {
        public TimeHeader(GroupBy groupBy)
        {
            GroupBy = groupBy;
        }

        public GroupBy GroupBy { get; set; }

        internal JsonData ToJson()
        {
            var json = new JsonData();
            // The enum name is sent as text, so a Month grouping becomes "Month".
            json["groupBy"] = GroupBy.ToString();
            return json;
        }
    }

    public class TimeHeaderCollection : List<TimeHeader>
    {
        internal JsonData ToJson()
        {
            var result = new JsonData();
            // The result is marked as an array before any entry is added, so it is an array even
            // when the collection is empty.
            result.SetJsonType(JsonType.Array);
            foreach (TimeHeader header in this)
            {
                result.Add(header.ToJson());
            }
            return result;
        }
    }

    public class TimeCellCollection : List<TimeCell>
    {
        internal List<Hashtable> GetJson()
        {
            var result = new List<Hashtable>();
            foreach (TimeCell cell in this)
            {
                result.Add(cell.GetJson());
            }
            return result;
        }
    }
}

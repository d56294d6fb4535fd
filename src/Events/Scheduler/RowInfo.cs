/*
 * Describes one scheduler row by id, start and index, created either from client JSON or from just
 * an id through Create. ListFromJson parses a whole array and links each row to the scheduler
 * resource at its index, and ToJson writes a row back out.
 */
using System;
using System.Collections.Generic;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Scheduler
{
    public class RowInfo
    {
        private RowInfo(JsonData parameters) {
            Id = (string)parameters["id"];
            Start = (DateTime)parameters["start"];
            Index = (int)parameters["index"];
        }

        private RowInfo()
        {
            
        }

        internal static RowInfo FromJson(JsonData parameters)
        {
            return new RowInfo(parameters);
        }

        public string Id { get; private set; }

        public int Index { get; private set; }

        public DateTime Start { get; private set; }

        public Resource Resource { get; internal set; }

        /// <summary>
        /// Only Id is set, so Start stays DateTime.MinValue, Index stays 0 and Resource stays null.
        /// </summary>
        public static RowInfo Create(string id)
        {
            var result = new RowInfo();
            result.Id = id;
            return result;
        }

        internal JsonData ToJson()
        {
            var data = new JsonData();
            data.SetJsonType(JsonType.Object);
            data["id"] = Id;
            // The "s" format gives the sortable yyyy-MM-ddTHH:mm:ss pattern with no offset; Index
            // and Resource are not written.
            data["start"] = Start.ToString("s");
            return data;
        }


        internal static List<RowInfo> ListFromJson(DayPilotScheduler scheduler, JsonData array)
        {
            // A null or non-array input gives an empty list instead of an error.
            if (array == null || !array.IsArray)
            {
                return new List<RowInfo>();
            }

            var list = new List<RowInfo>();

            for (var i = 0; i < array.Count; i++)
            {
                var row = FromJson(array[i]);
                // The resource is matched by the row's position, not by its id.
                row.Resource = scheduler.Resources.FindByIndex(row.Index);
                list.Add(row);
            }

            return list;

        }
    }
}

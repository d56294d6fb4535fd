/*
 * Builds a JSON array with one entry per task column, in list order, each entry taken from that
 * column's own ToJson.
 */
using System.Collections.Generic;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc
{
    public class TaskColumnCollection : List<TaskColumn>
    {
        internal JsonData ToJson()
        {
            var result = new JsonData();
            result.SetJsonType(JsonType.Array);
            foreach (TaskColumn column in this)
            {
                result.Add(column.ToJson());
            }
            return result;
        }
    }
}

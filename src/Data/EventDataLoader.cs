using System.Collections;
using DayPilot.Web.Mvc.Utils;

namespace DayPilot.Web.Mvc.Data
{
    internal class EventDataLoader
    {
        internal static Event ParseDataItem(object dataItem, EventFieldMappings mappings)
        {
            var e = new Event();
            e.Source = dataItem;
            e.Id = PropertyLoader.GetString(dataItem, mappings.IdField, "DataIdField");
            e.Text = PropertyLoader.GetString(dataItem, mappings.TextField, "DataTextField");
            e.Start = PropertyLoader.GetDateTime(dataItem, mappings.StartField, "DataStartField");
            e.End = PropertyLoader.GetDateTime(dataItem, mappings.EndField, "DataEndField");
            if (!string.IsNullOrEmpty(mappings.ResourceField))
            {
                e.ResourceId = PropertyLoader.GetString(dataItem, mappings.ResourceField, "DataResourceField");
            }
            if (!string.IsNullOrEmpty(mappings.AllDayField))
            {
                e.AllDay = PropertyLoader.GetBool(dataItem, mappings.AllDayField, "DataAllDayField");
            }
            if (mappings.TagFields != null)
            {
                e.Tags = new string[mappings.TagFields.Length];
                for (int i = 0; i < e.Tags.Length; i++)
                {
                    e.Tags[i] = PropertyLoader.GetString(dataItem, mappings.TagFields[i], "DataTagFields");
                }
            }
            if (mappings.SortFields != null)
            {
                var sort = new Hashtable();
                foreach (var field in mappings.SortFields.Directions)
                {
                    if (!EventComparerCustom.IsEventField(field.Field))
                    {
                        sort[field.Field] = PropertyLoader.GetValue(dataItem, field.Field, "EventSortExpression");
                    }
                }
                e.Sort = sort;
            }
            return e;
        }
    }
}

/*
 * Signals that the navigator's visible range changed. Only the extra data is kept; no values are
 * read from the parameters.
 */
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Navigator
{
    public class VisibleRangeChangedArgs : DayPilotArgs
    {
        private VisibleRangeChangedArgs(JsonData parameters, JsonData data)
        {
            Data = data;
        }

        internal static VisibleRangeChangedArgs FromJson(JsonData parameters, JsonData data)
        {
            return new VisibleRangeChangedArgs(parameters, data);
        }
    }
}

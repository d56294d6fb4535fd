/*
 * Base class for event arguments; Data holds the JsonData that each subclass's factory sets from
 * the request.
 */
using DayPilot.Web.Mvc.Data;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events
{
    public class DayPilotArgs
    {

        public JsonData Data { get; internal set; }
    }
}

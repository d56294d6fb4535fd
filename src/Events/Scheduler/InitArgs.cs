/*
 * Declares no members, so it carries no data to the handler.
 */
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Events.Scheduler
{
    public class InitArgs
    {

    }
}

/*
 * Represents initialization of the month view and carries no values. Unlike the other argument
 * types here, it does not derive from DayPilotArgs.
 */
using DayPilot.Web.Mvc.Json;


namespace DayPilot.Web.Mvc.Events.Month
{
    public class InitArgs
    {
        public InitArgs()
        {
        }
    }
}

/*
 * Declares an argument class that carries no members at all.
 */
using DayPilot.Web.Mvc.Enums;

namespace DayPilot.Web.Mvc.Events.Gantt
{
    public class InitArgs
    {
    }
}

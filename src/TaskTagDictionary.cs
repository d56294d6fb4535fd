using System.Collections.Generic;

namespace DayPilot.Web.Mvc
{
    /// <summary>
    /// Custom task fields by name; a task column shows the value whose key is its Property.
    /// </summary>
    public class TaskTagDictionary : Dictionary<string, string>
    {
    }
}

/*
 * A list of links that converts each link to its Hashtable form, in list order, for serialization;
 * an empty list gives an empty list.
 */
using System.Collections;
using System.Collections.Generic;

namespace DayPilot.Web.Mvc
{
    public class LinkCollection : List<Link>
    {
        internal List<Hashtable> ToJson()
        {
            var result = new List<Hashtable>();
            foreach (Link link in this)
            {
                result.Add(link.ToJson());
            }
            return result;
        }
    }
}

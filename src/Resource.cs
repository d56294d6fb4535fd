using System;
using System.Collections;
using System.Collections.Generic;

namespace DayPilot.Web.Mvc
{
    /// <summary>
    /// A scheduler row. Resources form a tree through Children.
    /// </summary>
    [Serializable()]
    public class Resource
    {
        public Resource()
        {
            Children = new ResourceCollection();
            Columns = new List<ResourceColumn>();
            Tags = new ResourceTagCollection();
        }

        public Resource(string name, string id) : this()
        {
            Name = name;
            Id = id;
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public bool Expanded { get; set; }
        public object DataItem { get; set; }
        public ResourceCollection Children { get; private set; }
        public List<ResourceColumn> Columns { get; private set; }
        public ResourceTagCollection Tags { get; private set; }
    }

    public class ResourceColumn
    {
        public ResourceColumn()
        {
        }

        public ResourceColumn(string html)
        {
            Html = html;
        }

        public string Html { get; set; }
    }

    public class ResourceCollection : List<Resource>
    {
        /// <summary>
        /// The resource at a row index, counting rows depth-first in the order the scheduler
        /// sends them (a parent, then its children); null past the last row.
        /// </summary>
        public Resource FindByIndex(int index)
        {
            int i = 0;
            return FindByIndex(index, ref i);
        }

        private Resource FindByIndex(int index, ref int i)
        {
            foreach (Resource r in this)
            {
                if (i == index)
                {
                    return r;
                }
                i++;
                var found = r.Children.FindByIndex(index, ref i);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// The collection that directly holds the resource, or null when it is not in the tree.
        /// </summary>
        public ResourceCollection FindParentCollection(Resource resource)
        {
            if (Contains(resource))
            {
                return this;
            }
            foreach (Resource r in this)
            {
                var found = r.Children.FindParentCollection(resource);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}

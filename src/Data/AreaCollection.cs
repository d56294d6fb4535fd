/*
 * Holds the custom areas for the calendar as a typed list of Area objects built on CollectionBase.
 * GetList turns each area into a Hashtable, and GetHash serializes that list to JSON, encodes it
 * as UTF-8 and returns the Base64 SHA-1 digest, so two collections with the same area data in the
 * same order give the same hash.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using DayPilot.Web.Mvc.Json;

namespace DayPilot.Web.Mvc.Data
{
    /// <summary>
    /// Represents a collection of items used to create custom areas on the calendar.
    /// </summary>
    public class AreaCollection : CollectionBase
    {
        /// <summary>
        /// Gets or sets the element of the Area object in the AreaCollection.
        /// </summary>
        /// <value>The element of the Area object in the AreaCollection.</value>
        public Area this[int index]
        {
            get
            {
                return (Area)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        public ArrayList ToArrayList()
        {
            ArrayList result = new ArrayList();
            // Copies references into a new ArrayList, so adding or removing items there leaves
            // this collection unchanged, though the Area objects are shared.
            for (int i = 0; i < this.Count; i++)
            {
                result.Add(this[i]);
            }
            return result;
        }

        public int Add(Area value)
        {
            return List.Add(value);
        }

        public int IndexOf(Area value)
        {
            return List.IndexOf(value);
        }

        public void Insert(int index, Area value)
        {
            List.Insert(index, value);
        }

        public void Remove(Area value)
        {
            List.Remove(value);
        }

        public bool Contains(Area value)
        {
            return List.Contains(value);
        }

        public AreaCollection(ArrayList items)
        {
            for (int i = 0; i < items.Count; i++)
            {
                // Entries that are not Area, including nulls, are skipped without error; a list of
                // three items where one is a string yields a collection of two.
                if (items[i] is Area)
                {
                    Add((Area)items[i]);
                }
            }
        }

        public AreaCollection()
            : base()
        {

        }


        internal List<Hashtable> GetList()
        {
            var result = new List<Hashtable>();
            
            // An empty collection gives null rather than an empty list, so callers and GetHash
            // must expect null.
            if (Count == 0)
            {
                return null;
            }

            foreach (Area area in this)
            {
                result.Add(area.ToHashtable());
            }

            return result;
        }

        internal string GetHash()
        {
            // Any change to an area's hashtable values or to the order of areas changes the
            // digest.
            var raw = Encoding.UTF8.GetBytes(SimpleJsonSerializer.Serialize(GetList()));
            using (var sha = new SHA1CryptoServiceProvider())
            {
                return Convert.ToBase64String(sha.ComputeHash(raw));
            }
        }

    }
}

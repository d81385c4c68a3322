using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Octopus.Platform.Model
{
    /// <summary>
    /// A set of document ids compared ignoring case, enumerated in the order they were added; adding
    /// an id that is already there changes nothing.
    /// </summary>
    public class ReferenceCollection : ICollection<string>
    {
        readonly List<string> ids = new List<string>();

        public int Count
        {
            get { return ids.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Add(string id)
        {
            if (!Contains(id))
                ids.Add(id);
        }

        public bool Contains(string id)
        {
            return ids.Contains(id, StringComparer.OrdinalIgnoreCase);
        }

        public bool Remove(string id)
        {
            return ids.RemoveAll(i => StringComparer.OrdinalIgnoreCase.Equals(i, id)) > 0;
        }

        public void Clear()
        {
            ids.Clear();
        }

        public void CopyTo(string[] array, int arrayIndex)
        {
            ids.CopyTo(array, arrayIndex);
        }

        public IEnumerator<string> GetEnumerator()
        {
            return ids.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

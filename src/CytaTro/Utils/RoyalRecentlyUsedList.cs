namespace CytaTro.Utils
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Items in most-recently-used order, newest first, never more than Capacity and each once.
    /// CollectionModified is raised after every change to the items.
    /// </summary>
    public class RoyalRecentlyUsedList<T> : IEnumerable<T>
    {
        private readonly List<T> _items = new List<T>();
        private int _capacity;

        public event EventHandler CollectionModified = delegate { };

        public RoyalRecentlyUsedList(int capacity, IEnumerable<T> items)
        {
            _capacity = Math.Max(0, capacity);
            _items.AddRange((items ?? Enumerable.Empty<T>()).Distinct().Take(_capacity));
        }

        /// <summary>
        /// A smaller capacity drops the oldest items.
        /// </summary>
        public int Capacity
        {
            get { return _capacity; }
            set
            {
                _capacity = Math.Max(0, value);
                if (_items.Count > _capacity)
                {
                    _items.RemoveRange(_capacity, _items.Count - _capacity);
                    CollectionModified(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Puts the item first, removing an earlier entry of it and the oldest item beyond Capacity.
        /// </summary>
        public void Add(T item)
        {
            _items.Remove(item);
            _items.Insert(0, item);
            if (_items.Count > _capacity)
            {
                _items.RemoveRange(_capacity, _items.Count - _capacity);
            }
            CollectionModified(this, EventArgs.Empty);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

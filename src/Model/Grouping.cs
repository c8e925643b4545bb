/*
 * Observable list with a fixed key, filled from the given items.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace RenreLia.Model
{
    public class Grouping<K, T> : ObservableCollection<T>
    {
        public Grouping(K key, IEnumerable<T> items)
        {
            Key = key;
            // Adding through Items raises no change event per item.
            foreach (var item in items)
                this.Items.Add(item);
        }

        public K Key { get; private set; }
    }
}

// Replacement for NData's Collection and Collection<T>: an ordered list of item contexts that tells its list binding
// about added items and the item to scroll to.
using System.Collections.Generic;

namespace EZData
{
    public abstract class Collection
    {
        public event ItemInsertDelegate OnItemInsert;
        public event CenterItemDelegate OnCenterItem;

        public abstract int Count { get; }
        public abstract Context GetBaseItem(int index);

        /// <summary>Asks the list showing this collection to scroll item <paramref name="index"/> into view after <paramref name="delay"/> seconds.</summary>
        public void Center(int index, float delay)
        {
            if (OnCenterItem != null) OnCenterItem(index, delay);
        }

        protected void RaiseInsert(int i, Context c) { if (OnItemInsert != null) OnItemInsert(i, c); }
    }

    public class Collection<T> : Collection where T : Context
    {
        readonly List<T> items = new List<T>();

        /// <summary>NData's flag for selecting the first item when one is added; nothing here reads a selection.</summary>
        public Collection(bool autoSelect) { }
        public Collection() { }

        public override int Count { get { return items.Count; } }
        public override Context GetBaseItem(int index) { return items[index]; }
        public T GetItem(int index) { return items[index]; }

        public void Add(T item)
        {
            items.Add(item);
            RaiseInsert(items.Count - 1, item);
        }
    }
}

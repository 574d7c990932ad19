// Stand-in for UnityScript's runtime (UnityScript.Lang), which cannot be had here: its Array, a
// growable list of objects.
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array
    {
        private readonly List<object> items = new List<object>();

        /// <summary>Setting an index past the end grows the list.</summary>
        public object this[int index]
        {
            get => items[index];
            set
            {
                while (items.Count <= index) items.Add(null);
                items[index] = value;
            }
        }

        public void push(object value) => items.Add(value);
    }
}

// Stand-in for the script runtime the scripts call: UnityScript's Array.
using System.Collections.Generic;

namespace UnityScript.Lang
{
    public class Array
    {
        readonly List<object> items;
        public Array(params object[] items) { this.items = new List<object>(items); }
        public int Count { get { return items.Count; } }
        public object this[int index] { get { return items[index]; } }
    }
}

// Stand-ins for the script runtimes the scripts call: UnityScript's Array and Boo's print.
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

namespace Boo.Lang
{
    public static class Builtins
    {
        public static void print(object message) { System.Console.Error.WriteLine(message); }
    }
}

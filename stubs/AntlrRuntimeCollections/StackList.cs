// Stand-in for the stack of the old ANTLR 3.1 C# runtime (Antlr.Runtime.Collections.StackList) that
// the PTR parser and walker hand out; Antlr3.Runtime 3.5.1 has none. A list whose end is the top,
// enumerated from the bottom up.
using System.Collections;

namespace Antlr.Runtime.Collections
{
    public class StackList : ArrayList
    {
        public void Push(object item)
        {
            Add(item);
        }

        public object Pop()
        {
            object top = this[Count - 1];
            RemoveAt(Count - 1);
            return top;
        }

        public object Peek()
        {
            return this[Count - 1];
        }
    }
}

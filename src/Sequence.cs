/*
 * An append-only list that reuses its nodes. Add writes into the current end node and moves to the
 * next one. Clear rewinds end to start, so later Adds overwrite the old nodes instead of
 * allocating new ones.
 */
using System.Collections;
using System.Collections.Generic;

public sealed class Sequence<T> : IEnumerable<T>
{
    private class Tick
    {
        private T item;
        private Tick next;

        public Tick()
        {
            item = default(T);
            next = null;
        }

        public Tick GetNext()
        {
            return next;
        }

        public T GetItem()
        {
            return item;
        }

        public Tick Set(T item)
        {
            this.item = item;
            if (next == null)
            {
                // A next node is created only when missing, so nodes kept after Clear are reused.
                next = new Tick();
            }
            return next;
        }
    }

    private Tick start;
    private Tick end;
    private int length;

    public Sequence()
    {
        start = null;
        // end is always an unwritten node; enumeration stops at it, so it is never yielded.
        end = new Tick();
        length = 0;
    }

    public void Add(T item)
    {
        if (start == null)
            start = end;
        ++length;
        end = end.Set(item);
    }

    public void Clear()
    {
        if (start == null) return;
        end = start;
        start = null;
        length = 0;
    }

    public int GetLength()
    {
        return length;
    }

    public IEnumerator<T> GetEnumerator()
    {
        // start is null before the first Add and after Clear.
        if (start == null) yield break;
        for (Tick current = start; current != end; current = current.GetNext())
            yield return current.GetItem();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}

using System;
using System.Collections;
using System.Collections.Generic;

/**
 * A simple container of objects to reuse, recycle, or manage in various useful ways.
 */
public sealed class Pool<T> : IEnumerable<T>
{
    /**
     * Singly linked node holding one pooled item.
     */
    private class Link
    {
        public readonly T item;
        public Link      next;

        public Link(T item)
        {
            this.item = item;
        }
    }

    /**
     * Points to the first object of the pool.
     */
    private Link front;

    /**
     * Points to the last object of the pool.
     */
    private Link back;

    /**
     * Default implementation.
     */
    public Pool()
    {

    }

    /**
     * Adds an item to the pool.
     */
    public void Add(T item)
    {
        // An empty pool is flagged by front alone; the first item becomes both front and back.
        if (front == null)
        {
            front = new Link(item);
            back = front;
            return;
        }
        Link link = new Link(item);
        // Items are appended at the back and popped from the front, so Pop returns them in the
        // order they were added.
        back.next  = link;
        back = link;
    }

    /**
     * Returns the first item, then remove it from pool.
     * It will raise an exception is the Pool is empty.
     */
    public T Pop()
    {
        if (front == null)
            throw new InvalidOperationException("This pool is empty!");
        T item = front.item;
        // Back is left as it is when the last item is popped. This is harmless because Add tests
        // front, not back, and resets both.
        front = front.next;
        return item;
    }

    /**
     * Returns the first item, doesn't remove it from pool.
     * It will raise an exception is the Pool is empty.
     */
    public T Peek()
    {
        if (front == null)
            throw new InvalidOperationException("This pool is empty!");
        return front.item;
    }

    /**
     * Returns true if the Pool is empty.
     */
    public bool IsEmpty()
    {
       return front == null;
    }

    /**
     * Removes all items.
     */
    public void Clear()
    {
        // Clearing front is enough for IsEmpty to return true; the next Add resets back.
        front = null;
    }

    /**
     * Enumerator implementation.
     */
    public IEnumerator<T> GetEnumerator()
    {
        if (front == null)
            yield break;
        Link current = front;
        while (current != null)
        {
            yield return current.item;
            current = current.next;
        }
    }

    /**
     * Legacy enumerator implementation.
     */
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

}

using System.Collections;
using System.Collections.Generic;

/**
 * A chain of element sorted in a specific order using their IPriority's priority value.
 */
public sealed class PriorityChain<T> : IEnumerable<T> where T : IPriority
{
    private class Link
    {
        private readonly T item;
        private Link previous;
        private Link next;

        public Link(T item)
        {
            this.item = item;
        }

        public T GetItem()
        {
            return item;
        }

        /// <summary>
        /// Splices other in directly after this link, and the old successor follows it.
        /// </summary>
        public void AddAfter(Link other)
        {
            if (next != null)
            {
                next.previous = other;
                other.next = next;
            }
            next = other;
            other.previous = this;
        }

        /// <summary>
        /// Unlinks from the neighbours only. This link keeps its own next, so an enumerator
        /// standing on it can still advance.
        /// </summary>
        public void Remove()
        {
            if (previous != null)
                previous.next = next;
            if (next != null)
                next.previous = previous;
        }

        public Link GetNext()
        {
            return next;
        }
    }

    /**
     * First element of the chain, which is the one with the lowest priority value.
     */
    private Link first;

    /**
     * Default implementation.
     */
    public PriorityChain()
    {
    }

    /**
     * Adds an element to the chain, following the priority value of its IPriority.
     * In case an element is added with the same priority as another element, it's added after it.
     */
    public void Add(T item)
    {
        if (first == null)
        {
            first = new Link(item);
            return;
        }
        var priority = item.GetPriority();
        // Only a strictly lower priority goes before the head. A tie falls through to the walk, so
        // it lands after the equal items.
        if (first.GetItem().GetPriority() > priority)
        {
            Link current = new Link(item);
            // Linking the old head after the new link makes it second.
            current.AddAfter(first);
            first = current;
            return;
        }
        var link = first;
        var next = link.GetNext();
        while (next != null)
        {
            // Stops at the first strictly greater priority, so equal priorities keep insertion
            // order. Adding 2 to 1,2,2,5 gives 1,2,2,2,5.
            if (next.GetItem().GetPriority() > priority)
                break;
            link = next;
            next = link.GetNext();
        }
        link.AddAfter(new Link(item));
    }

    /**
     * Removes every occurrence of an item from the chain.
     */
    public void Remove(T item)
    {
        if (first == null)
            return;
        // Matching items are stripped from the head first, so first points at a non-matching link
        // before the inner walk.
        do
        {
            if (first.GetItem().Equals(item))
            {
                var removed = first;
                first = removed.GetNext();
                removed.Remove();
            }
            else
                break;
        } while (first != null);
        if (first == null)
            return;
        var link = first;
        var next = link.GetNext();
        while (next != null)
        {
            // After a removal, link stays put and its new next is re-read. Otherwise the walk
            // advances.
            if (next.GetItem().Equals(item))
                next.Remove();
            else
                link = next;
            next = link.GetNext();
        }
    }

    /**
     * Best enumerator ever.
     */
    public IEnumerator<T> GetEnumerator()
    {
        var link = first;
        while (link != null)
        {
            yield return link.GetItem();
            link = link.GetNext();
        }
    }

    /**
     * Best enumerator ever for real.
     */
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}

/*
 * A list with a current position that Next steps forward and wraps, so with 3 items position 2
 * goes to 0. Peek returns the item at that position.
 */
using System.Collections.Generic;

public class CircularArray<T>
{
    private List<T> items = new List<T>();
    private int current;

    public int Count
    {
        get
        {
            return items.Count;
        }
    }

    public void Add(T item)
    {
        items.Add(item);
    }

    //Keeps the current item current; past the end it wraps to the first
    public void Remove(T item)
    {
        int index = items.IndexOf(item);
        items.RemoveAt(index);
        // Removing an item before current moves current back so Peek still gives the same item.
        // Removing the current item when it is last wraps current to 0.
        if (index < current)
        {
            current--;
        }
        if (current >= items.Count)
        {
            current = 0;
        }
    }

    public T First()
    {
        return items[0];
    }

    public T Peek()
    {
        return items[current];
    }

    public void Next()
    {
        current = (current + 1) % items.Count;
    }

    public T GetIndex(int index)
    {
        return items[index];
    }
}

/*
 * Extension methods on List<T>: adding without duplicates, cyclic stepping, random picks, last
 * element, and gathering elements by index.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ListHelper
{

    /// <summary>
    /// Duplicates are decided by Contains, so by the element's equality; the result tells whether
    /// it was added.
    /// </summary>
    public static bool AddDistinct<T>(this List<T> list, T element)
    {
        if (list.Contains(element))
        {
            return false;
        }

        list.Add(element);

        return true;
    }

    public static T GetNext<T>(this List<T> list, T current, int offset)
    {
        // If current is absent, IndexOf gives -1 and the offset is applied from there.
        int nextIndex = list.IndexOf(current);
        
        nextIndex += offset;

        // Expects a non-empty list. Negative indices wrap upward: for count 4, index 0 and offset
        // -1 give -1 + 4 = 3; overflow wraps by modulo, e.g. index 3 and offset 2 give 5 % 4 = 1.
        while (nextIndex < 0)
        {
            nextIndex += list.Count;
        }

        nextIndex %= list.Count;

        return list[nextIndex];
    }

    public static T GetRandom<T>(this List<T> list)
    {
        if (list.Count == 0)
        {
            return default(T);
        }

        return list[list.GetRandomIndex<T>()];
    }

    public static int GetRandomIndex<T>(this List<T> list)
    {
        // Unity's integer Random.Range excludes the maximum, so the result is 0 to Count - 1.
        return Random.Range(0, list.Count);
    }

    public static T GetLast<T>(this List<T> list)
    {
        if (list.Count == 0)
        {
            return default(T);
        }

        return list[list.Count - 1];
    }

    public static List<T> GetAtIndices<T>(this List<T> list, List<int> indices)
    {
        List<T> result = new List<T>();

        foreach (int index in indices)
        {
            // Out-of-range indices are skipped; repeated indices yield repeated elements, in the
            // order given.
            if (index < 0 || index > (list.Count - 1))
            {
                continue;
            }

            result.Add(list[index]);
        }

        return result;
    }
}

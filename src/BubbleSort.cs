/*
 * Sorts the list in place with bubble sort, ascending by comp. It swaps only when comp returns a
 * positive value, so equal items keep their order, and it returns the same list instance it was
 * given.
 */
using System.Collections.Generic;

static class BubbleSort
{
    public delegate int SortComparison<T>(T a, T b);

    public static List<T> Sort<T>(List<T> items, SortComparison<T> comp)
    {
        for(int i = 0; i < items.Count - 1; ++i)
        {
            for(int j = 0; j < items.Count - i - 1; ++j)
            {
                if(comp(items[j], items[j + 1]) > 0)
                {
                    T temp = items[j];
                    items[j] = items[j + 1];
                    items[j + 1] = temp;
                }
            }
        }
        
        return items;
    }
}

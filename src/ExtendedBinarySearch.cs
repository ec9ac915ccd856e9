/*
 * Extension methods that binary-search lists and arrays sorted ascending by a key taken from each
 * element, in int and float variants. Each returns the index of the first element whose key
 * matches, or, when none matches, the bitwise complement of the insertion point, like
 * Array.BinarySearch. Float keys match within a fixed tolerance.
 */
using System;
using System.Collections.Generic;

public static class ExtendedBinarySearch
{
    public const float eps = 0.000001F;

    /// <summary>
    /// 二分查找
    /// </summary>
    public static int BinarySearch<T>(this IList<T> list, int key, Func<T, int> extract)
    {
        if (null == list)
            throw new ArgumentNullException("list is null");

        // start and end are exclusive bounds, with -1 and Count as virtual ends: keys at or before
        // start are below key, and keys at or after end are not. With keys [1,3,3,5] and key 3:
        // mid 1 sets end=1, then mid 0 sets start=0, so the result is 1, the first of the 3s.
        int start = -1;
        int end = list.Count;
        while (start + 1 != end)
        {
            // Taking mid as an offset from start avoids the overflow that start + end could reach
            // on very large counts.
            int mid = start + ((end - start) >> 1);
            if (extract(list[mid]) < key)
                start = mid;
            else
                end = mid;
        }
        // A miss returns a negative value. For keys [1,3,5] and key 4, end stops at 2 and the
        // result is ~2 = -3; applying ~ again gives the insertion index. An empty list returns ~0
        // = -1.
        if (end == list.Count || extract(list[end]) != key)
            end = ~end;

        return end;
    }

    /// <summary>
    /// 二分查找
    /// </summary>
    public static int BinarySearch<T>(this IList<T> list, float key, Func<T, float> extract)
    {
        if (null == list)
            throw new ArgumentNullException("list is null");

        int start = -1;
        int end = list.Count;
        while (start + 1 != end)
        {
            int mid = start + ((end - start) >> 1);
            if (extract(list[mid]) < key)
                start = mid;
            else
                end = mid;
        }
        // The loop narrows with an exact < comparison, but the final test uses _IsEqual, so a key
        // within eps of the element at end still counts as found.
        if (end == list.Count || !_IsEqual(extract(list[end]), key))
            end = ~end;

        return end;
    }

    /// <summary>
    /// 二分查找
    /// </summary>
    public static int BinarySearch<T>(this T[] list, int key, Func<T, int> extract)
    {
        if (null == list)
            throw new ArgumentNullException("list is null");

        int start = -1;
        int end = list.Length;
        while (start + 1 != end)
        {
            int mid = start + ((end - start) >> 1);
            if (extract(list[mid]) < key)
                start = mid;
            else
                end = mid;
        }
        if (end == list.Length || extract(list[end]) != key)
            end = ~end;

        return end;
    }

    /// <summary>
    /// 二分查找
    /// </summary>
    public static int BinarySearch<T>(this T[] list, float key, Func<T, float> extract)
    {
        if (null == list)
            throw new ArgumentNullException("list is null");

        int start = -1;
        int end = list.Length;
        while (start + 1 != end)
        {
            int mid = start + ((end - start) >> 1);
            if (extract(list[mid]) < key)
                start = mid;
            else
                end = mid;
        }
        if (end == list.Length || !_IsEqual(extract(list[end]), key))
            end = ~end;

        return end;
    }

    /// <summary>
    /// float相等
    /// </summary>
    private static bool _IsEqual(float a, float b)
    {
        // Absolute tolerance: true only when |a - b| is strictly below 1e-6, whatever the size of
        // the values.
        float ret = a - b;
        return (ret < eps) && (ret > -eps);
    }
}

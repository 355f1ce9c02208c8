/*
 * Shuffles a list in place using Unity's random generator, and leaves a null list alone.
 */
using System.Collections.Generic;

/// <summary>
/// List拓展
/// </summary>
public static class ListExtension
{
    public static void Shuffle<T>(this List<T> list)
    {
        if (list == null)
            return;

        var count = list.Count;
        while (count > 1)
        {
            count--;
            // Range excludes its max, so k lies in 0..count. For three items the loop draws k from
            // 0..2, then from 0..1, and then stops.
            var k = UnityEngine.Random.Range(0, count + 1);
            T value = list[k];
            list[k] = list[count];
            list[count] = value;
        }
    }
}

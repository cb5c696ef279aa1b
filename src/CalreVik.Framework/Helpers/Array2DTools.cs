/*
 * Projects and flattens rectangular two-dimensional arrays: one maps each cell through a selector
 * into a new array of the same shape, and the other streams the cells lazily.
 */
using System.Collections;

namespace CalreVik.Framework.Helpers;

/// <summary>
///     Helpers for Arrays
/// </summary>
public class Array2DTools
{
    public static TResult[,] Array2DSelect<TSource, TResult>(TSource[,] array, Func<TSource, TResult> selector)
    {
        var dimOne = array.GetLength(0);
        var dimTwo = array.GetLength(1);
        var result = new TResult[dimOne, dimTwo];
        for (var i = 0; i < dimOne; i++)
        {
            for (var j = 0; j < dimTwo; j++)
            {
                result[i, j] = selector(array[i, j]);
            }
        }

        return result;
    }

    /// <summary>
    ///     Flatten a two dimensional array
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="array"></param>
    /// <returns></returns>
    public static IEnumerable<T> Flatten<T>(T[,] array)
    {
        // A foreach over a 2D array walks it row by row, so [[1,2],[3,4]] yields 1, 2, 3, 4.
        foreach (var el in array)
        {
            yield return el;
        }
    }
}

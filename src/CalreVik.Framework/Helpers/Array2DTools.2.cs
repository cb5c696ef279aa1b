/*
 * Helpers for two-dimensional arrays: one projects every cell into a new array of the same shape,
 * and the other streams all cells as one flat sequence.
 */
using System;
using System.Collections.Generic;

namespace CalreVik.Framework.Helpers
{
    public class Array2DTools
    {
        public static TResult[,] Array2DSelect<TSource, TResult>(TSource[,] array, Func<TSource, TResult> selector)
        {
            var result = new TResult[array.GetLength(0), array.GetLength(1)];

            for (var i = 0; i < array.GetLength(0); i++)
            {
                for (int j = 0; j < array.GetLength(1); j++)
                {
                    result[i, j] = selector(array[i, j]);
                }
            }

            return result;
        }


        /// <summary>
        /// Yields lazily in row-major order and honours non-zero lower bounds, so a 2x3 array gives
        /// [0,0], [0,1], [0,2], [1,0], [1,1], [1,2].
        /// </summary>
        public static IEnumerable<T> Flatten<T>(T[,] array)
        {
            for (var i = array.GetLowerBound(0); i <= array.GetUpperBound(0); i++)
            {
                for (var j = array.GetLowerBound(1); j <= array.GetUpperBound(1); j++)
                {
                    yield return array[i, j];
                }
            }
        }
    }
}

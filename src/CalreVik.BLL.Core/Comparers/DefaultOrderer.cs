/*
 * Supplies key selectors for ordering entities by display order or by translated label.
 */
using System;
using System.Runtime.CompilerServices;
using CalreVik.BLL.Core.Entities.Abstractions;


namespace CalreVik.BLL.Core.Comparers
{
    public class DefaultOrderer
    {
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Func<TType, object> DisplayOrderOrderer<TType>() where TType : IHaveDisplayOrder
        {
            // A missing DisplayOrder maps to int.MaxValue so unordered items sort last; for
            // example, 2, null and 1 order as 1, 2, null. The key is boxed as object.
            return f => f.DisplayOrder ?? int.MaxValue;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static Func<TType, object> LabelOrderer<TType>() where TType : ITranslatableEntity
        {
            return f => f.GetLabel();
        }
    }
}

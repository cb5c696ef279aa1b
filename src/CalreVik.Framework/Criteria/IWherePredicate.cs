using System;

namespace CalreVik.Framework.Criteria
{
    /// <summary>
    /// Represents a criteria which can be used to match an element of a collection
    /// </summary>
    public interface IWherePredicate<in TType>
    {
        /// <summary>
        /// Returns a "where" predicate which can be used to match a collection of TType
        /// </summary>
        Func<TType, bool> WherePredicate();
    }
}

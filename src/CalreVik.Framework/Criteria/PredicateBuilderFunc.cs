/*
 * Builds and combines in-memory predicates as delegates, so conditions can be chained with And and
 * Or and tested later.
 */
namespace CalreVik.Framework.Criteria
{
    using System;

    public static class PredicateBuilderFunc
    {
        public static Func<T, bool> New<T>(Func<T, bool> start)
        {
            return start;
        }

        /// <summary>
        /// Returns a predicate that ignores its argument and always yields the captured value.
        /// </summary>
        public static Func<T, bool> New<T>(bool start)
        {
            return delegate (T p)
            {
                return start;
            };

        }

        public static Func<T, bool> True<T>()
        {
            return delegate (T p)
            {
                return true;
            };
        }

        public static Func<T, bool> False<T>()
        {
            return delegate (T p)
            {
                return false;
            };
        }

        /// <summary>
        /// The combined delegate calls the inputs only when it runs; func2 is skipped once func1 is
        /// true, so False&lt;T&gt;().Or(x) behaves like x.
        /// </summary>
        public static Func<T, bool> Or<T>(this Func<T, bool> func1, Func<T, bool> func2)
        {
            return delegate (T p)
            {
                return func1(p) || func2(p);
            };
        }

        /// <summary>
        /// func2 is skipped once func1 is false, so True&lt;T&gt;().And(x) behaves like x.
        /// </summary>
        public static Func<T, bool> And<T>(this Func<T, bool> func1, Func<T, bool> func2)
        {
            return delegate (T p)
            {
                return func1(p) && func2(p);
            };
        }
    }
}

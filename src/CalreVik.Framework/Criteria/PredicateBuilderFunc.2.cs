/*
 * Builds in-memory predicates as plain delegates. And and Or wrap two predicates in a new lambda
 * that calls the first and only calls the second when needed, through C# short-circuit evaluation;
 * True, False and New(bool) return constant predicates.
 */
using System;
using System.Linq.Expressions;

namespace CalreVik.Framework.Criteria
{
    public static class PredicateBuilderFunc
    {
        public static Func<T, bool> New<T>(Func<T, bool> start)
        {
            return start;


        }

        public static Func<T, bool> New<T>(bool start)
        {
            return p => start;
        }

        public static Func<T, bool> True<T>()
        {
            return p => true;
        }

        public static Func<T, bool> False<T>()
        {
            return p => false;
        }

        public static Func<T, bool> Or<T>(this Func<T, bool> func1, Func<T, bool> func2)
        {
            return p => func1(p) || func2(p);

        }

        public static Func<T, bool> And<T>(this Func<T, bool> func1, Func<T, bool> func2)
        {
            return p => func1(p) && func2(p);
        }

    }
}

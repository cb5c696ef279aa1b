/*
 * Filters identifiable entities with a predicate in two ways. `Execute` hands the predicate to
 * LINQ `Where`, so a predicate that throws ends the enumeration with that exception. `SafeExecute`
 * walks the list itself and evaluates the predicate inside a try block. When the predicate throws,
 * it raises `EntityErrorOnPredicateApplication`, logs a warning and skips the item, so one failing
 * entity does not stop the search. Both results are lazy: predicates run only when the caller
 * enumerates.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Core.Utilities.Predicates
{
    /// <summary>
    /// Performs safe searches on IEnumerable
    /// </summary>
    public class PredicateRunner
    {
        /// <summary>
        /// Logger
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Event on Entity error on predicate application
        /// </summary>
        
        public event EventHandler<PredicateApplicationErrorEventArgs> EntityErrorOnPredicateApplication;

        /// <summary>
        /// Executes a search on data
        /// </summary>
        /// <param name="wherePredicate">Search predicate</param>
        /// <returns>List of data</returns>
        public IEnumerable<TSearchType> Execute<TSearchType>(Func<TSearchType, bool> wherePredicate, IEnumerable<TSearchType> list) where TSearchType : IIdentifiable
        {
            if (wherePredicate == null)
            {
                throw new ArgumentNullException(nameof(wherePredicate));
            }

            if (list == null)
            {
                throw new ArgumentNullException(nameof(list));
            }

            return list.Where(wherePredicate);
        }

        /// <summary>
        /// Executes a search on data
        /// </summary>
        /// <param name="wherePredicate">Search predicate</param>
        /// <returns>List of data</returns>
        public IEnumerable<TSearchType> SafeExecute<TSearchType>(Func<TSearchType, bool> wherePredicate, IList<TSearchType> list) where TSearchType : IIdentifiable
        {
            // Because this method is an iterator, these null checks run only when enumeration
            // begins, not at the call itself, unlike in `Execute`.
            if (wherePredicate == null)
            {
                throw new ArgumentNullException(nameof(wherePredicate));
            }

            if (list == null)
            {
                throw new ArgumentNullException(nameof(list));
            }

            foreach (var item in list)
            {
                // Only True yields the item. False and Failed both drop it, so an item whose
                // predicate throws is treated like one that was rejected, apart from the event and
                // the log.
                if (InvokePredicate(wherePredicate, item) == PredicateInvokeResult.True)
                {
                    yield return item;
                }
            }

            // Reached only if the caller enumerates to the end; stopping early skips this trace.
            if (Logger.IsTraceEnabled)
            {
                Logger.Trace("End of execute search on " + typeof(TSearchType).Name);
            }
        }

        /// <summary>
        /// Execute a predicate with verification and error handling
        /// </summary>
        private PredicateInvokeResult InvokePredicate<TSearchType>(Func<TSearchType, bool> wherePredicate, TSearchType value) where TSearchType : IIdentifiable
        {
            try
            {
                return wherePredicate.Invoke(value) ? PredicateInvokeResult.True : PredicateInvokeResult.False;
            }
            catch (Exception ex)
            {
                // event
                OnEntityErrorOnPredicateApplication(value, ex);

                // logging
                Logger.Warn(ex, "Failed to invoke predicate on " + value.PrintableIdentifier);
                // Failed is kept separate from False so the caller can tell a rejection from an
                // exception.
                return PredicateInvokeResult.Failed;
            }
        }

        /// <summary>
        /// Triggers the event EntityErrorOnPredicateApplication
        /// </summary>
        private void OnEntityErrorOnPredicateApplication<TType>(TType value, Exception exception) where TType : IIdentifiable
        {
            // With no subscribers, a predicate failure is only logged.
            this.EntityErrorOnPredicateApplication?.Invoke(this, new PredicateApplicationErrorEventArgs(value, exception));
        }
    }
}

/*
 * Carries the entity whose predicate threw and the exception raised, for `PredicateRunner`'s error
 * event; both are fixed at construction.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using System;

namespace CalreVik.BLL.Core.Utilities.Predicates
{
    public class PredicateApplicationErrorEventArgs : EventArgs
    {
        public IIdentifiable Entity { get; }
        public Exception Exception { get; }

        public PredicateApplicationErrorEventArgs(IIdentifiable entity, Exception exception)
        {
            Entity = entity;
            Exception = exception;
        }
    }
}

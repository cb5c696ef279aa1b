/*
 * Base for mappers that work in both directions. Subclasses supply single-object mapping each way,
 * and the list methods here apply it element by element, logging and skipping any element whose
 * mapping throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Framework.Mapping
{
#pragma warning disable CS4014 // Because this call is not awaited, execution of the current method continues before the call is completed
    public abstract class BaseMapper<TSource, TTarget> : IMapper<TSource, TTarget>, IListMapper<TSource, TTarget>, IKeyValueListMapper<TSource, TTarget> where TSource : class
                                                                                                                                                        where TTarget : class
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// MapList and MapKeyValuePairList call this once per element.
        /// </summary>
        public abstract TTarget Map(TSource source);

        public abstract TSource ReverseMap(TTarget source);

        public abstract void MapToInstance(TSource source, TTarget target);

        public abstract void ReverseMapToInstance(TTarget source, TSource target);


        public virtual List<TTarget> MapList(IEnumerable<TSource> objectsToMap)
        {
            var res = new List<TTarget>();
            foreach (var element in objectsToMap)
            {
                try
                {
                    res.Add(Map(element));
                }
                catch (Exception exception)
                {
                    // A failing element is omitted, so the result can be shorter than the input
                    // and positions need not line up. Subclasses can override HandleMapError to
                    // rethrow or record failures.
                    HandleMapError(element, exception);
                }
            }

            return res;
        }

        public virtual List<TSource> ReverseMapList(IEnumerable<TTarget> objectsToMap)
        {
            var res = new List<TSource>();
            foreach (var element in objectsToMap)
            {
                try
                {
                    res.Add(ReverseMap(element));
                }
                catch (Exception exception)
                {
                    HandleReverseMapError(element, exception);
                }
            }

            return res;
        }

        public virtual List<KeyValuePair<TKey, TTarget>> MapKeyValuePairList<TKey>(IEnumerable<TSource> sourceObjects, Func<TTarget, TKey> keySelector)
        {
            // Keys come from mapped targets, so an element that failed to map has no pair.
            // Duplicate keys are allowed, and exceptions from keySelector are not caught.
            return MapList(sourceObjects).Select(e => new KeyValuePair<TKey, TTarget>(keySelector(e), e)).ToList();
        }

        protected virtual void HandleMapError(TSource objectToMap, Exception exception)
        {
            // The element is described by its ToString, and a null element prints as empty text.
            Logger.Error(exception, "Error while mapping " + objectToMap + " of type " + typeof(TSource));
        }

        protected virtual void HandleReverseMapError(TTarget objectToMap, Exception exception)
        {
            Logger.Error(exception, "Error while reverse mapping " + objectToMap + " of type " + typeof(TTarget));
        }
    }
    #pragma warning restore CS4014
}

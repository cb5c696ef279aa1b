/*
 * Gives entity repositories their read queries over Entity Framework Core. Each public read gets a
 * fresh context, lets PrepareContext adjust it and builds a query from the entity set, adding the
 * navigation paths of IncludesList where asked. It then filters, orders and pages the query,
 * traces its SQL, and materialises it before the context is disposed. Subclasses pick the context
 * and entity types and override IncludesList and PrepareContext to shape every query.
 */
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.Types;
using Microsoft.EntityFrameworkCore;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace CalreVik.Framework.DAL.EF6
{
    /// <summary>
    /// Read access to one table. Every call opens its own context and disposes it before returning,
    /// so the entities handed out are detached.
    /// </summary>
    public abstract class ReadDataRepositoryBase<TContext, TEntity> : IReadDataRepository<TEntity>
        where TContext : DbContext, new()
        where TEntity : class
    {
        /// <summary>
        /// One logger named EFQueries is shared by all repositories; its trace level in the logging
        /// configuration switches query tracing on or off.
        /// </summary>
        private static readonly ILogger QueryLogger = LogManager.GetLogger("EFQueries");

        protected readonly IContextProvider _contextProvider;

        protected ReadDataRepositoryBase(IContextProvider contextProvider)
        {
            _contextProvider = contextProvider;
        }

        /// <summary>
        /// Navigation properties loaded with the entity by GetAll, GetFirst, GetList and
        /// GetAllNonDeleted.
        /// </summary>
        protected virtual List<string> IncludesList()
        {
            // Empty by default, so queries load only the entity's own columns; each entry is a
            // navigation path passed to Include.
            return new List<string>();
        }

        /// <summary>
        /// The context is disposed before the entities are used, so nothing may be loaded lazily
        /// from it.
        /// </summary>
        protected virtual void PrepareContext(TContext context)
        {
            // An override that skips the base call leaves lazy loading as the context sets it.
            context.ChangeTracker.LazyLoadingEnabled = false;
        }

        protected TContext GetPreparedContext()
        {
            var context = _contextProvider.GetContextInstance<TContext>();
            PrepareContext(context);
            return context;
        }

        protected IQueryable<TEntity> GetQuery(TContext context, bool withIncludes = false)
        {
            // Count and Any call this without includes, since joins add nothing to a count or an
            // existence test.
            return withIncludes ? WithIncludes(context.Set<TEntity>()) : context.Set<TEntity>();
        }

        protected IQueryable<TEntity> PaginateQuery(IQueryable<TEntity> query, PaginationCriteria pagination)
        {
            // Skip comes before Take: Start 20 and Count 10 return the 21st to the 30th rows. A
            // null pagination or null fields leave the query whole.
            if (pagination?.Start != null)
                query = query.Skip(pagination.Start.Value);
            if (pagination?.Count != null)
                query = query.Take(pagination.Count.Value);
            return query;
        }

        protected void TraceQuery<T>(IQueryable<T> query)
        {
            // ToQueryString builds the SQL text, so it is only called when trace logging is on.
            if (QueryLogger.IsTraceEnabled)
                QueryLogger.Trace("Query on " + typeof(TEntity).Name + " : " + query.ToQueryString());
        }

        public virtual IList<TEntity> GetAll()
        {
            using var context = GetPreparedContext();
            var query = GetQuery(context, true);
            TraceQuery(query);
            // ToList runs the query while the context is still open; the using disposes the
            // context right after.
            return query.ToList();
        }

        public IList<TEntity> GetAllOrdered<TKey>(Expression<Func<TEntity, TKey>> orderBy)
        {
            using var context = GetPreparedContext();
            var query = GetQuery(context, true).OrderBy(orderBy);
            TraceQuery(query);
            return query.ToList();
        }

        public TEntity GetFirst(Expression<Func<TEntity, bool>> where)
        {
            using var context = GetPreparedContext();
            var query = GetQuery(context, true).Where(where);
            TraceQuery(query);
            return query.FirstOrDefault();
        }

        public List<TEntity> GetList(Expression<Func<TEntity, bool>> pred, PaginationCriteria pagination = null)
        {
            using var context = GetPreparedContext();
            // No order is applied, so which rows fill a page is left to the database;
            // GetListOrdered sorts before paging.
            var query = PaginateQuery(GetQuery(context, true).Where(pred), pagination);
            TraceQuery(query);
            return query.ToList();
        }

        public List<TEntity> GetListOrdered<TKey>(Expression<Func<TEntity, bool>> where, PaginationCriteria pagination, Expression<Func<TEntity, TKey>> orderBy, bool ascending = true)
        {
            using var context = GetPreparedContext();
            var query = GetQuery(context, true).Where(where);
            // Ordering precedes paging, so Skip and Take cut the sorted rows.
            query = ascending ? query.OrderBy(orderBy) : query.OrderByDescending(orderBy);
            query = PaginateQuery(query, pagination);
            TraceQuery(query);
            return query.ToList();
        }

        public int Count(Expression<Func<TEntity, bool>> where)
        {
            using var context = GetPreparedContext();
            // Counted in the database; no entity is loaded or traced.
            return GetQuery(context).Count(where);
        }

        public bool Any(Expression<Func<TEntity, bool>> where)
        {
            using var context = GetPreparedContext();
            return GetQuery(context).Any(where);
        }

        /// <summary>
        /// Rows whose DeleteTime and DeleteUserId are both null, with the navigation properties of
        /// IncludesList.
        /// </summary>
        protected IList<T> GetAllNonDeleted<T>() where T : class, ILogicalDeleteEntity
        {
            using var context = GetPreparedContext();
            // A row with only one of the two delete fields set counts as deleted and is left out.
            var query = WithIncludes(context.Set<T>()).Where(e => e.DeleteTime == null && e.DeleteUserId == null);
            TraceQuery(query);
            return query.ToList();
        }

        protected IList<T> GetAllNonDeletedWithoutLinkedEntities<T>() where T : class, ILogicalDeleteEntity
        {
            using var context = GetPreparedContext();
            var query = context.Set<T>().Where(e => e.DeleteTime == null && e.DeleteUserId == null);
            TraceQuery(query);
            return query.ToList();
        }

        private IQueryable<T> WithIncludes<T>(IQueryable<T> query) where T : class
        {
            // Includes are applied in list order; a path that matches no navigation property makes
            // the query fail when it runs.
            foreach (var include in IncludesList())
                query = query.Include(include);
            return query;
        }
    }
}

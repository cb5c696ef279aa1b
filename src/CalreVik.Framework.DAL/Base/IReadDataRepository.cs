/*
 * Declares read-only queries over one entity type: whole-table reads, optionally ordered;
 * first-match and list reads with optional paging; and count and existence checks. Each takes LINQ
 * expressions that an implementation can translate into a database query.
 */
using CalreVik.Framework.Criteria.Criteria;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace CalreVik.Framework.DAL.Base
{
    /// <summary>
    /// Read access to one table.
    /// </summary>
    public interface IReadDataRepository<TEntity> where TEntity : class
    {
        IList<TEntity> GetAll();

        IList<TEntity> GetAllOrdered<TKey>(Expression<Func<TEntity, TKey>> orderBy);

        TEntity GetFirst(Expression<Func<TEntity, bool>> where);

        List<TEntity> GetList(Expression<Func<TEntity, bool>> pred, PaginationCriteria pagination = null);

        List<TEntity> GetListOrdered<TKey>(Expression<Func<TEntity, bool>> where, PaginationCriteria pagination, Expression<Func<TEntity, TKey>> orderBy, bool ascending = true);

        int Count(Expression<Func<TEntity, bool>> where);

        bool Any(Expression<Func<TEntity, bool>> where);
    }
}

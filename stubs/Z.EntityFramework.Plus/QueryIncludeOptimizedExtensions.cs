// Stand-in for Z.EntityFramework.Plus (not served by NuGet): IncludeOptimized loads the
// navigation with EF Core's own Include.
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Z.EntityFramework.Plus
{
    public static class QueryIncludeOptimizedExtensions
    {
        public static IQueryable<T> IncludeOptimized<T, TProperty>(this IQueryable<T> query, Expression<Func<T, TProperty>> navigationPath)
            where T : class
        {
            return query.Include(navigationPath);
        }
    }
}

// Stand-in for Kendo.Mvc (Telerik UI for ASP.NET Core), which is not served by NuGet.
// ToDataSourceResult: filters, counts, sorts, pages (and groups) a sequence for a DataSourceRequest.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Kendo.Mvc.Infrastructure;
using Kendo.Mvc.UI;
using Microsoft.AspNetCore.Mvc.ModelBinding;

namespace Kendo.Mvc.Extensions
{
    public static class QueryableExtensions
    {
        public static DataSourceResult ToDataSourceResult<T>(this IQueryable<T> queryable, DataSourceRequest request)
            => Create(queryable, request, item => item, null);

        public static DataSourceResult ToDataSourceResult<T>(this IQueryable<T> queryable, DataSourceRequest request, ModelStateDictionary modelState)
            => Create(queryable, request, item => item, modelState);

        public static DataSourceResult ToDataSourceResult<TModel, TResult>(this IQueryable<TModel> queryable, DataSourceRequest request, Func<TModel, TResult> selector)
            => Create(queryable, request, selector, null);

        public static DataSourceResult ToDataSourceResult<T>(this IEnumerable<T> enumerable, DataSourceRequest request)
            => Create(enumerable.AsQueryable(), request, item => item, null);

        public static DataSourceResult ToDataSourceResult<T>(this IEnumerable<T> enumerable, DataSourceRequest request, ModelStateDictionary modelState)
            => Create(enumerable.AsQueryable(), request, item => item, modelState);

        public static DataSourceResult ToDataSourceResult<TModel, TResult>(this IEnumerable<TModel> enumerable, DataSourceRequest request, Func<TModel, TResult> selector)
            => Create(enumerable.AsQueryable(), request, selector, null);

        public static Task<DataSourceResult> ToDataSourceResultAsync<T>(this IQueryable<T> queryable, DataSourceRequest request)
            => Task.Run(() => queryable.ToDataSourceResult(request));

        public static Task<DataSourceResult> ToDataSourceResultAsync<T>(this IEnumerable<T> enumerable, DataSourceRequest request)
            => Task.Run(() => enumerable.ToDataSourceResult(request));

        public static Task<DataSourceResult> ToDataSourceResultAsync<T>(this IEnumerable<T> enumerable, DataSourceRequest request, ModelStateDictionary modelState)
            => Task.Run(() => enumerable.ToDataSourceResult(request, modelState));

        private static DataSourceResult Create<TModel, TResult>(IQueryable<TModel> source, DataSourceRequest request, Func<TModel, TResult> selector, ModelStateDictionary modelState)
        {
            request ??= new DataSourceRequest();
            var filtered = DataSourceExpressionBuilder.Where(source, request.Filters);
            var result = new DataSourceResult { Total = filtered.Count() };

            // Groups order the rows first, then the requested sorts.
            var sorts = request.Groups.Cast<SortDescriptor>().Concat(request.Sorts).ToList();
            var sorted = DataSourceExpressionBuilder.Sort(filtered, sorts);
            if (request.PageSize > 0)
            {
                sorted = sorted.Skip(Math.Max(request.Page - 1, 0) * request.PageSize).Take(request.PageSize);
            }

            var rows = sorted.AsEnumerable().Select(selector).ToList();
            // No aggregates are computed in this stub: groups carry no aggregate values and the
            // result gets no AggregateResults, unlike Kendo, which computes the request's
            // Aggregates.
            result.Data = request.Groups.Any() ? Group(rows, request.Groups, 0) : rows;

            if (modelState != null && !modelState.IsValid)
            {
                result.Errors = modelState.Where(entry => entry.Value.Errors.Count > 0).ToDictionary(
                    entry => entry.Key,
                    entry => (object)new Dictionary<string, object> { ["errors"] = entry.Value.Errors.Select(error => error.ErrorMessage).ToArray() });
            }

            return result;
        }

        private static IEnumerable Group<T>(IEnumerable<T> rows, IList<GroupDescriptor> groups, int level)
        {
            var descriptor = groups[level];
            var hasSubgroups = level + 1 < groups.Count;
            return rows.GroupBy(row => DataSourceExpressionBuilder.GetValue(row, descriptor.Member))
                .Select(group => new AggregateFunctionsGroup
                {
                    Member = descriptor.Member,
                    Key = group.Key,
                    HasSubgroups = hasSubgroups,
                    ItemCount = group.Count(),
                    Items = hasSubgroups ? Group(group, groups, level + 1) : group.ToList()
                })
                .ToList();
        }
    }
}

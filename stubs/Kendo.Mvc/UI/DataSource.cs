// Stand-in for Kendo.Mvc (Telerik UI for ASP.NET Core), which is not served by NuGet.
// Only the members the project calls; written from its callers.
using System.Collections;
using System.Collections.Generic;
using Kendo.Mvc.Infrastructure;
using Microsoft.AspNetCore.Mvc;

namespace Kendo.Mvc.UI
{
    /// <summary>What a Kendo grid/list asks for: page, page size, sorts, filters and groups.</summary>
    public class DataSourceRequest
    {
        public int Page { get; set; }

        public int PageSize { get; set; }

        public IList<SortDescriptor> Sorts { get; set; } = new List<SortDescriptor>();

        public IList<IFilterDescriptor> Filters { get; set; } = new List<IFilterDescriptor>();

        public IList<GroupDescriptor> Groups { get; set; } = new List<GroupDescriptor>();
    }

    /// <summary>Binds a <see cref="DataSourceRequest"/> from the page, pageSize, sort, filter and group values the grids send.</summary>
    public class DataSourceRequestAttribute : ModelBinderAttribute
    {
        public DataSourceRequestAttribute()
            : base(typeof(DataSourceRequestModelBinder))
        {
        }
    }

    public class DataSourceResult
    {
        public IEnumerable Data { get; set; }

        public int Total { get; set; }

        public object Errors { get; set; }
    }

    /// <summary>A group of rows as the grid expects it when the request asks for groups.</summary>
    public class AggregateFunctionsGroup
    {
        public string Member { get; set; }

        public object Key { get; set; }

        public bool HasSubgroups { get; set; }

        public int ItemCount { get; set; }

        public IEnumerable Items { get; set; }

        public IEnumerable Subgroups => HasSubgroups ? Items : new object[0];

        public object Aggregates { get; set; } = new Dictionary<string, object>();
    }
}

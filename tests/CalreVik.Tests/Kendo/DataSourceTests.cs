/*
 * Checks that grid requests read from a query string by the Kendo model binder filter, sort, group
 * and page an in-memory list of rows as expected. Bind feeds the query string to the binder
 * through a query-string value provider and returns the bound request. Each test then inspects
 * that request or runs it over Rows with ToDataSourceResult.
 */
using System.Globalization;
using System.Linq;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.Infrastructure;
using Kendo.Mvc.UI;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.WebUtilities;
using Xunit;

namespace CalreVik.Tests.Kendo
{
    public class DataSourceTests
    {
        private sealed class Row
        {
            public string Name { get; set; }

            public int Age { get; set; }
        }

        /// <summary>
        /// Runs the asynchronous binder synchronously, with values read in the invariant culture;
        /// ParseQuery accepts the leading question mark.
        /// </summary>
        private static DataSourceRequest Bind(string queryString)
        {
            var context = new DefaultModelBindingContext
            {
                ValueProvider = new QueryStringValueProvider(BindingSource.Query, new QueryCollection(QueryHelpers.ParseQuery(queryString)), CultureInfo.InvariantCulture)
            };
            new DataSourceRequestModelBinder().BindModelAsync(context).GetAwaiter().GetResult();
            return (DataSourceRequest)context.Result.Model;
        }

        /// <summary>
        /// The row with a null Name exercises string operators on null members.
        /// </summary>
        private static readonly Row[] Rows =
        {
            new Row { Name = "Abel", Age = 40 }, new Row { Name = "Babette", Age = 2 }, new Row { Name = "Cabot", Age = 30 },
            new Row { Name = "Dab", Age = 5 }, new Row { Name = "Eve", Age = 50 }, new Row { Name = null, Age = 60 }
        };

        [Fact]
        public void A_grid_query_filters_sorts_and_pages_a_list()
        {
            // Babette contains "ab" but fails Age gt 3, and the null-named row, aged 60, must drop
            // out of the contains filter without throwing for the total to be 3.
            var request = Bind("?page=2&pageSize=2&sort=Age-desc&filter=Name~contains~'AB'~and~Age~gt~3");

            var result = Rows.ToList().ToDataSourceResult(request);

            // Abel 40, Cabot 30, Dab 5 match; by age descending the second page holds Dab only.
            Assert.Equal(3, result.Total);
            Assert.Equal(new[] { "Dab" }, result.Data.Cast<Row>().Select(r => r.Name));
        }

        [Fact]
        public void Grouped_or_filters_and_quoted_values_are_read()
        {
            // The doubled quote in 'it''s' escapes a quote inside the value, and the sort
            // parameter carries two entries joined by a tilde.
            var request = Bind("?filter=(Name~eq~'it''s'~or~Name~startswith~'e')~and~Age~lte~50&sort=Name-asc~Age-desc&group=Age-asc");

            Assert.Equal(2, request.Sorts.Count);
            Assert.Equal(System.ComponentModel.ListSortDirection.Descending, request.Sorts[1].SortDirection);
            Assert.Equal("Age", request.Groups.Single().Member);
            var top = Assert.IsType<global::Kendo.Mvc.CompositeFilterDescriptor>(request.Filters.Single());
            var inner = Assert.IsType<global::Kendo.Mvc.CompositeFilterDescriptor>(top.FilterDescriptors[0]);
            Assert.Equal(global::Kendo.Mvc.FilterCompositionLogicalOperator.Or, inner.LogicalOperator);
            Assert.Equal("it's", ((global::Kendo.Mvc.FilterDescriptor)inner.FilterDescriptors[0]).Value);

            var result = Rows.ToDataSourceResult(request);
            // Only Eve passes: her name starts with e regardless of case and her age of 50 meets
            // lte 50; grouping by Age wraps the rows in groups, so their items are flattened to
            // read the names.
            Assert.Equal(new[] { "Eve" }, result.Data.Cast<AggregateFunctionsGroup>().SelectMany(g => g.Items.Cast<Row>()).Select(r => r.Name));
        }

        [Fact]
        public void Null_members_do_not_break_string_filters_and_model_errors_are_returned()
        {
            // Only the row whose Name is null matches, which gives a total of 1.
            var request = Bind("?filter=Name~isnullorempty~null");
            var modelState = new ModelStateDictionary();
            modelState.AddModelError("Name", "required");

            var result = Rows.ToDataSourceResult(request, modelState);

            Assert.Equal(1, result.Total);
            Assert.NotNull(result.Errors);
        }
    }
}

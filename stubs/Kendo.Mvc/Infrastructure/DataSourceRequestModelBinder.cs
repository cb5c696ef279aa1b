// Stand-in for Kendo.Mvc (Telerik UI for ASP.NET Core), which is not served by NuGet.
// Reads the request the way the Kendo grids send it (aspnetmvc-ajax transport).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Kendo.Mvc.UI;
using Microsoft.AspNetCore.Mvc.ModelBinding;

namespace Kendo.Mvc.Infrastructure
{
    /// <summary>
    /// This binder reads page, pageSize, sort, group and filter. Unlike Kendo's binder, it does not
    /// read the aggregate parameter, so aggregates that a grid sends are never bound to the
    /// request.
    /// </summary>
    public class DataSourceRequestModelBinder : IModelBinder
    {
        public Task BindModelAsync(ModelBindingContext bindingContext)
        {
            var request = new DataSourceRequest();
            string Read(string key) => bindingContext.ValueProvider.GetValue(key).FirstValue;

            if (int.TryParse(Read("page"), out var page))
            {
                request.Page = page;
            }

            if (int.TryParse(Read("pageSize"), out var pageSize))
            {
                request.PageSize = pageSize;
            }

            request.Sorts = DataSourceDescriptorParser.ParseSorts<SortDescriptor>(Read("sort"));
            request.Groups = DataSourceDescriptorParser.ParseSorts<GroupDescriptor>(Read("group"));
            request.Filters = DataSourceDescriptorParser.ParseFilters(Read("filter"));

            bindingContext.Result = ModelBindingResult.Success(request);
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// Parses "Name-asc~Age-desc" (sort, group) and "(Name~contains~'ab'~or~Name~eq~'x')~and~Age~gt~3" (filter).
    /// </summary>
    public static class DataSourceDescriptorParser
    {
        public static IList<T> ParseSorts<T>(string value) where T : SortDescriptor, new()
        {
            var result = new List<T>();
            if (string.IsNullOrEmpty(value))
            {
                return result;
            }

            foreach (var part in value.Split('~', StringSplitOptions.RemoveEmptyEntries))
            {
                var dash = part.LastIndexOf('-');
                var member = dash > 0 ? part.Substring(0, dash) : part;
                var direction = dash > 0 && part.Substring(dash + 1).Equals("desc", StringComparison.OrdinalIgnoreCase)
                    ? ListSortDirection.Descending
                    : ListSortDirection.Ascending;
                result.Add(new T { Member = member, SortDirection = direction });
            }

            return result;
        }

        public static IList<IFilterDescriptor> ParseFilters(string value)
        {
            var result = new List<IFilterDescriptor>();
            if (string.IsNullOrEmpty(value))
            {
                return result;
            }

            var parser = new FilterParser(value);
            result.Add(parser.ParseExpression());
            return result;
        }

        private static readonly Dictionary<string, FilterOperator> Operators = new Dictionary<string, FilterOperator>(StringComparer.OrdinalIgnoreCase)
        {
            ["eq"] = FilterOperator.IsEqualTo,
            ["neq"] = FilterOperator.IsNotEqualTo,
            ["lt"] = FilterOperator.IsLessThan,
            ["lte"] = FilterOperator.IsLessThanOrEqualTo,
            ["gt"] = FilterOperator.IsGreaterThan,
            ["gte"] = FilterOperator.IsGreaterThanOrEqualTo,
            ["startswith"] = FilterOperator.StartsWith,
            ["endswith"] = FilterOperator.EndsWith,
            ["contains"] = FilterOperator.Contains,
            ["doesnotcontain"] = FilterOperator.DoesNotContain,
            ["isnull"] = FilterOperator.IsNull,
            ["isnotnull"] = FilterOperator.IsNotNull,
            ["isempty"] = FilterOperator.IsEmpty,
            ["isnotempty"] = FilterOperator.IsNotEmpty,
            ["isnullorempty"] = FilterOperator.IsNullOrEmpty,
            ["isnotnullorempty"] = FilterOperator.IsNotNullOrEmpty,
            ["in"] = FilterOperator.IsContainedIn,
        };

        private sealed class FilterParser
        {
            private readonly List<(char Kind, string Text)> _tokens = new List<(char, string)>();
            private int _position;

            public FilterParser(string input)
            {
                // Kinds: '(' ')' 's' (quoted string) 'd' (datetime'...') 'w' (word)
                var i = 0;
                while (i < input.Length)
                {
                    var c = input[i];
                    if (c == '~' || char.IsWhiteSpace(c))
                    {
                        i++;
                    }
                    else if (c == '(' || c == ')')
                    {
                        _tokens.Add((c, c.ToString()));
                        i++;
                    }
                    else if (c == '\'')
                    {
                        _tokens.Add(('s', ReadQuoted(input, ref i)));
                    }
                    else
                    {
                        var start = i;
                        while (i < input.Length && input[i] != '~' && input[i] != '(' && input[i] != ')' && input[i] != '\'')
                        {
                            i++;
                        }

                        var word = input.Substring(start, i - start);
                        if (word == "datetime" && i < input.Length && input[i] == '\'')
                        {
                            _tokens.Add(('d', ReadQuoted(input, ref i)));
                        }
                        else
                        {
                            _tokens.Add(('w', word));
                        }
                    }
                }
            }

            private static string ReadQuoted(string input, ref int i)
            {
                var text = new System.Text.StringBuilder();
                i++;
                while (i < input.Length)
                {
                    if (input[i] == '\'')
                    {
                        if (i + 1 < input.Length && input[i + 1] == '\'')
                        {
                            text.Append('\'');
                            i += 2;
                            continue;
                        }

                        i++;
                        break;
                    }

                    text.Append(input[i++]);
                }

                return text.ToString();
            }

            private (char Kind, string Text)? Peek => _position < _tokens.Count ? _tokens[_position] : null;

            private static bool IsLogic((char Kind, string Text)? token) =>
                token?.Kind == 'w' && (token.Value.Text == "and" || token.Value.Text == "or");

            public IFilterDescriptor ParseExpression()
            {
                var left = ParseTerm();
                while (IsLogic(Peek))
                {
                    var logic = _tokens[_position++].Text == "or" ? FilterCompositionLogicalOperator.Or : FilterCompositionLogicalOperator.And;
                    var right = ParseTerm();
                    var composite = new CompositeFilterDescriptor { LogicalOperator = logic };
                    composite.FilterDescriptors.Add(left);
                    composite.FilterDescriptors.Add(right);
                    left = composite;
                }

                return left;
            }

            private IFilterDescriptor ParseTerm()
            {
                var token = Peek ?? throw new FormatException("Unexpected end of filter expression.");
                if (token.Kind == '(')
                {
                    _position++;
                    var inner = ParseExpression();
                    if (Peek?.Kind == ')')
                    {
                        _position++;
                    }

                    return inner;
                }

                var member = _tokens[_position++].Text;
                var op = Peek?.Kind == 'w' ? _tokens[_position++].Text : throw new FormatException("Missing filter operator after " + member);
                if (!Operators.TryGetValue(op, out var filterOperator))
                {
                    throw new FormatException("Unknown filter operator " + op);
                }

                object value = null;
                var next = Peek;
                if (next != null && next.Value.Kind != ')' && !IsLogic(next))
                {
                    _position++;
                    value = next.Value.Kind switch
                    {
                        's' => next.Value.Text,
                        'd' => DateTime.Parse(next.Value.Text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind),
                        _ => ParseWord(next.Value.Text)
                    };
                }

                return new FilterDescriptor(member, filterOperator, value);
            }

            private static object ParseWord(string word)
            {
                if (word == "null")
                {
                    return null;
                }

                if (bool.TryParse(word, out var boolean))
                {
                    return boolean;
                }

                if (long.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out var integer))
                {
                    return integer;
                }

                if (decimal.TryParse(word, NumberStyles.Number, CultureInfo.InvariantCulture, out var number))
                {
                    return number;
                }

                return word;
            }
        }
    }
}

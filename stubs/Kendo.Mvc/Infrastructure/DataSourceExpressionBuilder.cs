// Stand-in for Kendo.Mvc (Telerik UI for ASP.NET Core), which is not served by NuGet.
// Builds the filter and sort expressions of a DataSourceRequest over an IQueryable
// (translated by EF Core, compiled in memory for lists).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Kendo.Mvc.Infrastructure
{
    public static class DataSourceExpressionBuilder
    {
        public static IQueryable<T> Where<T>(IQueryable<T> source, IEnumerable<IFilterDescriptor> filters)
        {
            var parameter = Expression.Parameter(typeof(T), "item");
            foreach (var filter in filters ?? Enumerable.Empty<IFilterDescriptor>())
            {
                source = source.Where(Expression.Lambda<Func<T, bool>>(Build(parameter, filter), parameter));
            }

            return source;
        }

        public static IQueryable<T> Sort<T>(IQueryable<T> source, IEnumerable<SortDescriptor> sorts)
        {
            var first = true;
            foreach (var sort in sorts ?? Enumerable.Empty<SortDescriptor>())
            {
                var parameter = Expression.Parameter(typeof(T), "item");
                var member = Member(parameter, sort.Member);
                var descending = sort.SortDirection == ListSortDirection.Descending;
                var method = first ? (descending ? "OrderByDescending" : "OrderBy") : (descending ? "ThenByDescending" : "ThenBy");
                source = (IQueryable<T>)source.Provider.CreateQuery<T>(Expression.Call(
                    typeof(Queryable), method, new[] { typeof(T), member.Type },
                    source.Expression, Expression.Quote(Expression.Lambda(member, parameter))));
                first = false;
            }

            return source;
        }

        /// <summary>Value of a member path ("A.B") of an object, a dictionary (ExpandoObject) included.</summary>
        public static object GetValue(object item, string path)
        {
            foreach (var name in path.Split('.'))
            {
                if (item == null)
                {
                    return null;
                }

                if (item is IDictionary<string, object> dictionary)
                {
                    dictionary.TryGetValue(name, out item);
                    continue;
                }

                var type = item.GetType();
                var property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                item = property != null ? property.GetValue(item) : type.GetField(name)?.GetValue(item);
            }

            return item;
        }

        private static Expression Build(ParameterExpression parameter, IFilterDescriptor filter)
        {
            if (filter is CompositeFilterDescriptor composite)
            {
                Expression body = null;
                foreach (var child in composite.FilterDescriptors)
                {
                    var part = Build(parameter, child);
                    body = body == null ? part
                        : composite.LogicalOperator == FilterCompositionLogicalOperator.Or ? Expression.OrElse(body, part) : Expression.AndAlso(body, part);
                }

                return body ?? Expression.Constant(true);
            }

            var descriptor = (FilterDescriptor)filter;
            var member = Member(parameter, descriptor.Member);
            if (descriptor.MemberType != null && member.Type != descriptor.MemberType)
            {
                member = descriptor.MemberType == typeof(string)
                    ? Expression.Call(typeof(Convert), nameof(Convert.ToString), null, Expression.Convert(member, typeof(object)))
                    : Expression.Convert(member, descriptor.MemberType);
            }

            return Compare(member, descriptor.Operator, descriptor.Value);
        }

        /// <summary>Typed access to a member path; object-typed (read at run time) where the static type lacks it.</summary>
        private static Expression Member(Expression instance, string path)
        {
            foreach (var name in path.Split('.'))
            {
                var property = instance.Type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                var field = property == null ? instance.Type.GetField(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase) : null;
                if (property != null || field != null)
                {
                    var access = property != null ? Expression.Property(instance, property) : Expression.Field(instance, field);
                    instance = instance.Type.IsValueType || instance is ParameterExpression
                        ? (Expression)access
                        : Expression.Condition(Expression.Equal(instance, Expression.Constant(null, instance.Type)), Expression.Default(access.Type), access);
                }
                else
                {
                    instance = Expression.Call(typeof(DataSourceExpressionBuilder), nameof(GetValue), null,
                        Expression.Convert(instance, typeof(object)), Expression.Constant(name));
                }
            }

            return instance;
        }

        private static Expression Compare(Expression member, FilterOperator filterOperator, object value)
        {
            var type = member.Type;
            var nullable = !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
            var isNull = nullable ? Expression.Equal(member, Expression.Constant(null, type)) : (Expression)Expression.Constant(false);

            switch (filterOperator)
            {
                case FilterOperator.IsNull:
                    return isNull;
                case FilterOperator.IsNotNull:
                    return Expression.Not(isNull);
                case FilterOperator.IsEmpty:
                case FilterOperator.IsNotEmpty:
                case FilterOperator.IsNullOrEmpty:
                case FilterOperator.IsNotNullOrEmpty:
                    {
                        var text = AsString(member);
                        var empty = Expression.Equal(text, Expression.Constant(string.Empty));
                        var test = filterOperator == FilterOperator.IsEmpty || filterOperator == FilterOperator.IsNotEmpty
                            ? Expression.AndAlso(Expression.Not(isNull), empty)
                            : Expression.OrElse(isNull, empty);
                        return filterOperator == FilterOperator.IsEmpty || filterOperator == FilterOperator.IsNullOrEmpty ? test : Expression.Not(test);
                    }
                case FilterOperator.StartsWith:
                case FilterOperator.EndsWith:
                case FilterOperator.Contains:
                case FilterOperator.DoesNotContain:
                    {
                        var text = Expression.Call(AsString(member), nameof(string.ToLower), null);
                        var search = Expression.Constant(Convert.ToString(value, CultureInfo.InvariantCulture)?.ToLower() ?? string.Empty);
                        var method = filterOperator == FilterOperator.StartsWith ? nameof(string.StartsWith)
                            : filterOperator == FilterOperator.EndsWith ? nameof(string.EndsWith) : nameof(string.Contains);
                        var call = Expression.AndAlso(Expression.Not(isNull), Expression.Call(text, method, null, search));
                        return filterOperator == FilterOperator.DoesNotContain ? Expression.Not(call) : call;
                    }
                case FilterOperator.IsContainedIn:
                    {
                        var values = value is string list ? list.Split(',').Cast<object>().ToList()
                            : value is IEnumerable items ? items.Cast<object>().ToList()
                            : new List<object> { value };
                        var array = Array.CreateInstance(type, values.Count);
                        for (var i = 0; i < values.Count; i++)
                        {
                            array.SetValue(ConvertTo(values[i], type), i);
                        }

                        return Expression.Call(typeof(Enumerable), nameof(Enumerable.Contains), new[] { type }, Expression.Constant(array), member);
                    }
            }

            if (type == typeof(object))
            {
                // Member read at run time (dynamic rows): compare through the comparer.
                var comparison = Expression.Call(typeof(DataSourceExpressionBuilder), nameof(CompareObjects), null, member, Expression.Constant(value, typeof(object)));
                return Relation(comparison, Expression.Constant(0), filterOperator);
            }

            if (type == typeof(string))
            {
                var left = Expression.Call(member, nameof(string.ToLower), null);
                var right = Expression.Constant(Convert.ToString(value, CultureInfo.InvariantCulture)?.ToLower(), typeof(string));
                if (filterOperator == FilterOperator.IsEqualTo || filterOperator == FilterOperator.IsNotEqualTo)
                {
                    var equal = value == null ? isNull : (Expression)Expression.AndAlso(Expression.Not(isNull), Expression.Equal(left, right));
                    return filterOperator == FilterOperator.IsEqualTo ? equal : Expression.Not(equal);
                }

                var compare = Expression.Call(typeof(string), nameof(string.Compare), null, left, right);
                return Expression.AndAlso(Expression.Not(isNull), Relation(compare, Expression.Constant(0), filterOperator));
            }

            var constant = Expression.Constant(ConvertTo(value, type), type);
            if (!IsOrdered(type) && filterOperator != FilterOperator.IsEqualTo && filterOperator != FilterOperator.IsNotEqualTo)
            {
                var compareTo = Expression.Call(typeof(DataSourceExpressionBuilder), nameof(CompareObjects), null,
                    Expression.Convert(member, typeof(object)), Expression.Convert(constant, typeof(object)));
                return Relation(compareTo, Expression.Constant(0), filterOperator);
            }

            return Relation(member, constant, filterOperator);
        }

        private static Expression Relation(Expression left, Expression right, FilterOperator filterOperator) => filterOperator switch
        {
            FilterOperator.IsEqualTo => Expression.Equal(left, right),
            FilterOperator.IsNotEqualTo => Expression.NotEqual(left, right),
            FilterOperator.IsLessThan => Expression.LessThan(left, right),
            FilterOperator.IsLessThanOrEqualTo => Expression.LessThanOrEqual(left, right),
            FilterOperator.IsGreaterThan => Expression.GreaterThan(left, right),
            FilterOperator.IsGreaterThanOrEqualTo => Expression.GreaterThanOrEqual(left, right),
            _ => throw new NotSupportedException("The filter operator " + filterOperator + " is not supported.")
        };

        private static bool IsOrdered(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive && type != typeof(bool) || type == typeof(decimal) || type == typeof(DateTime)
                   || type == typeof(DateTimeOffset) || type == typeof(TimeSpan);
        }

        private static Expression AsString(Expression member) =>
            member.Type == typeof(string) ? member
                : Expression.Call(typeof(Convert), nameof(Convert.ToString), null, Expression.Convert(member, typeof(object)));

        public static int CompareObjects(object left, object right)
        {
            if (left == null || right == null)
            {
                return left == null ? (right == null ? 0 : -1) : 1;
            }

            if (left is string || right is string)
            {
                return string.Compare(Convert.ToString(left, CultureInfo.InvariantCulture), Convert.ToString(right, CultureInfo.InvariantCulture), StringComparison.OrdinalIgnoreCase);
            }

            return Comparer.Default.Compare(left, ConvertTo(right, left.GetType()));
        }

        private static object ConvertTo(object value, Type type)
        {
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null || target.IsInstanceOfType(value))
            {
                return value;
            }

            if (target.IsEnum)
            {
                return value is string name ? Enum.Parse(target, name, true) : Enum.ToObject(target, value);
            }

            if (target == typeof(Guid))
            {
                return Guid.Parse(value.ToString());
            }

            if (value is string text)
            {
                return TypeDescriptor.GetConverter(target).ConvertFromInvariantString(text);
            }

            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }
    }
}

/*
 * Model metadata queries: a property's maximum length from a lambda expression, a table name from
 * a CLR type, and a class name from a keyed entity.
 */
using CalreVik.Framework.DAL.Types;
using System;
using System.Linq.Expressions;

namespace CalreVik.DAL.Model.ModelHelper;

public interface ICalreVikModelHelper
{
    public int? GetMaxLength<T>(Expression<Func<T, object>> property);

    public string GetTableName(Type tableType);

    public string GetClassName(IKeyedEntity record);
}

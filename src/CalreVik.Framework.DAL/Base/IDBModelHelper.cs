/*
 * Contract for reading model metadata from a DbContext: a property's maximum length, a type's
 * table name and a record's class name.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq.Expressions;

namespace CalreVik.Framework.DAL.Base
{
    public interface IDBModelHelper
    {
        int? GetMaxLength<T>(DbContext context, Expression<Func<T, object>> property);

        string GetTableName(DbContext context, Type tableType);

        string GetClassName<TRecord>(TRecord record);
    }
}

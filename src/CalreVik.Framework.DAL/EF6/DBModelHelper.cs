using CalreVik.Framework.DAL.Base;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace CalreVik.Framework.DAL.EF6
{
    /// <summary>
    /// Class allowing to get additional information about internal database model (for example max number
    /// of character in string properties).
    /// </summary>
    /// <example>
    /// helper.GetMaxLength&lt;MyModelClass2&gt;(context, m => m.StringProperty2);
    /// </example>
    public class DBModelHelper : IDBModelHelper
    {
        /// <summary>
        /// Gets the max lenght of a string field in a given table of a database context
        /// </summary>
        public int? GetMaxLength(DbContext context, string tableName, string propertyName)
        {
            return context.Model.GetEntityTypes()
                .Where(t => t.Name == tableName)
                .SelectMany(t => t.GetProperties())
                .Where(t => t.Name == propertyName)
                .Select(t => t.GetMaxLength()).FirstOrDefault();
        }

        public int? GetMaxLength<T>(DbContext context, Expression<Func<T, object>> property)
        {
            // Only a direct member access such as m => m.Name is accepted; value-type properties
            // are wrapped in a Convert node and so throw here.
            var memberExpression = property.Body as MemberExpression;

            if (memberExpression == null)
            { throw new InvalidOperationException("Unable to retrieve details about field " + property.Type.FullName); }
            var propertyName = memberExpression.Member.Name;

            return GetMaxLength(context, typeof(T).FullName, propertyName);
        }

        public string GetTableName(DbContext context, Type tableType)
        {
            // Returns the bracketed name, e.g. "[dbo].[Orders]"; the schema part is empty when
            // none is configured.
            var tableName = context.Model.FindEntityTypes(tableType)
                .Select(t => $"[{t.GetSchema()}].[{t.GetTableName()}]")
                .FirstOrDefault();

            if (string.IsNullOrEmpty(tableName))
            { throw new Exception("Unable to find matching table for type " + tableType.Name + " in context"); }

            return tableName;
        }

        public string GetClassName<TRecord>(TRecord record)
        {
            return record.GetType().Name;
        }
    }
}

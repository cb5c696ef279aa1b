/*
 * Answers model metadata lookups (a column's maximum length, a table name, a class name) by
 * forwarding them to an IDBModelHelper. It creates a CalreVik7Entities context only for the
 * lookups that need one. Each of those calls opens its own context and disposes it on return, so
 * no context is shared between calls.
 */
using System;
using System.Linq.Expressions;
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model.ModelHelper
{
    public class CalreVikModelHelper : ICalreVikModelHelper
    {
	    private readonly IDBModelHelper _modelHelper;
	    private readonly CalreVikContextProvider _contextProvider;

	    public CalreVikModelHelper(CalreVikContextProvider contextProvider, IDBModelHelper modelHelper)
	    {
		    _contextProvider = contextProvider;
		    _modelHelper = modelHelper;
	    }

	    public int? GetMaxLength<T>(Expression<Func<T, object>> property)
	    {
		    using (var context = _contextProvider.GetContextInstance<CalreVik7Entities>())
		    {
				return _modelHelper.GetMaxLength(context, property);    
		    }
		    
	    }

	    public string GetTableName(Type tableType)
	    {
		    using (var context = _contextProvider.GetContextInstance<CalreVik7Entities>())
		    {
			    return _modelHelper.GetTableName(context, tableType);
		    }
	    }

		/// <summary>
		/// No context is opened here, because only the record itself is passed on.
		/// </summary>
		public string GetClassName(IKeyedEntity record)
		{
			return _modelHelper.GetClassName(record);
		}
    }
}

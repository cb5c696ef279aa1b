/*
 * Runs a model integrity check against a newly created CalreVik7Entities context and returns the
 * messages from the injected checker, which does the actual checking.
 */
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.ExecutionMessages;

namespace CalreVik.DAL.Model.ConsistencyChecker
{
	public class CalreVikModelConsistencyChecker : ICalreVikModelConsistencyChecker
	{
		private readonly CalreVikContextProvider _contextProvider;
		private readonly IDBModelConsistencyChecker _modelConsistencyChecker;

		public CalreVikModelConsistencyChecker(CalreVikContextProvider contextProvider, 
			IDBModelConsistencyChecker modelConsistencyChecker)
		{
			_contextProvider = contextProvider;
			_modelConsistencyChecker = modelConsistencyChecker;
		}

		public MessageList CheckModelIntegrity()
		{
			// The context lives only for this call, and the using block disposes it after the
			// checker returns, including when the check throws.
			using (var context = _contextProvider.GetContextInstance<CalreVik7Entities>())
			{
				return _modelConsistencyChecker.CheckModelIntegrity(context);
			}
		}
	}
}

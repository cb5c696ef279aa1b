/*
 * Reads, counts, saves and physically deletes action tracking records, converting between
 * repository records and ActionTracking business entities through a DAL-to-BLL mapper. Queries
 * hand a filter expression to the repository and map what comes back. Writes validate each entity,
 * reverse-map it to a record, pass it to the repository and then copy the record's
 * ActionTrackingId back onto the entity. Deletes require every entity to carry an id and set that
 * id back to null once the repository call returns.
 */
using CalreVik.BLL.Core.Entities.Statistic;
using CalreVik.BLL.Core.Mapping.DALToBLL.Statistic;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Statistic;
using CalreVik.Contracts.Constants;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Core.Services.Statistic
{
	public class ActionTrackingService : IActionTrackingService
	{
		private static readonly NLog.ILogger Logger = LogManager.GetCurrentClassLogger();

		private readonly IEntityModelErrorFactory _modelAnomalyFactory;
		private readonly ActionTrackingRecordDALToBLLMapper _mapper;
		private readonly IActionTrackingRecordRepository _repository;

		public ActionTrackingService(
			IEntityModelErrorFactory entityModelErrorFactory,
			IActionTrackingRecordRepository repository,
			ActionTrackingRecordDALToBLLMapper mapper
		)
		{
			_repository = repository;
			_mapper = mapper;
			_modelAnomalyFactory = entityModelErrorFactory;
		}

		public IEnumerable<ActionTracking> GetAll()
		{
			var results = _repository.GetAll();
			return _mapper.MapList(results);
		}

		/// <summary>
		/// Returns null, not an empty list, when the repository returns null; callers must handle
		/// both cases.
		/// </summary>
		public List<ActionTracking> GetByContextId(long contextId)
		{
			var results = _repository.GetList(ia => ia.ContextId == contextId);
			if (results == null)
			{
				return null;
			}
			return _mapper.MapList(results);
		}

		/// <summary>
		/// A null fromDateTime removes the lower time bound, and an empty contextIds list matches
		/// no record, so the count is 0.
		/// </summary>
		public int GetCountForMetadataIdAndContextIds(long metadataId, List<long> contextIds, DateTime? fromDateTime = null)
		{
			var result = 
				_repository.Count(ia => ia.MetadataId == metadataId && contextIds.Contains(ia.ContextId) && (fromDateTime == null || ia.CreationTime >= fromDateTime));

			return result;
		}

		public Dictionary<long, int> GetCountForMetadataIdsAndContextIds(List<long> metadataIds, List<long> contextIds, DateTime? fromDateTime = null)
		{
			// Records with a null MetadataId are filtered out before the cast to long, so the
			// grouping key is always defined. Metadata ids with no matching record are absent from
			// the dictionary rather than mapped to 0. For example, matching records with
			// MetadataId 5, 5 and 7 give {5: 2, 7: 1}.
			var result = _repository.GetList(ia => ia.MetadataId != null && metadataIds.Contains((long)ia.MetadataId) && contextIds.Contains(ia.ContextId) && (fromDateTime == null || ia.CreationTime >= fromDateTime)).GroupBy(at => (long)at.MetadataId).ToDictionary(g => g.Key, g => g.Count());

			return result;
		}

		public ActionTracking GetById(long id, bool allowNonExisting = false, bool forceReload = false)
		{
			var result = _repository.GetById(id);
			if (result != null)
			{
				return _mapper.Map(result);
			}
			// With allowNonExisting set, a missing id yields null instead of a
			// MissingElementException.
			if (allowNonExisting)
			{
				return null;
			}
			throw new MissingElementException(id.ToString(), typeof(ActionTracking), "Unable to retrieve requested object from the database ");
		}

		public List<ActionTracking> GetByIdsFromDataBase(List<long> actionIds)
		{
			var actionTrackingRecords = new List<CalreVik.DAL.Model.ActionTrackingRecord>();

			// Queries the ids in chunks of at most SettingConsts.MaximumElementsForCriteria, so
			// each Contains list stays within that bound. The results are concatenated in chunk
			// order.
			var actionIdsPartitions = actionIds.SplitList(SettingConsts.MaximumElementsForCriteria);

			foreach (var ids in actionIdsPartitions)
			{
				actionTrackingRecords.AddRange(_repository.GetList(e => ids.Contains(e.ActionTrackingId)));
			}

			return _mapper.MapList(actionTrackingRecords);
		}

		public List<ActionTracking> GetBySessionId(long sessionId)
		{
			var results = _repository.GetList(ia => ia.SessionId == sessionId);
			if (results == null)
			{
				return null;
			}
			return _mapper.MapList(results);
		}

		public List<ActionTracking> GetBySessionIds(List<long> sessionIds)
		{
			var results = _repository.GetList(ia => sessionIds.Contains(ia.SessionId));
			if (results == null)
			{
				return null;
			}
			return _mapper.MapList(results);
		}

		public List<ActionTracking> GetLastActionTrackingForSessionAndContextIds(int? skip, int take, List<long> sessionIds, List<long> contextIds)
		{
			var pagination = new CalreVik.Framework.Criteria.Criteria.PaginationCriteria(skip, take);
			// Sorts by CreationTime descending before the skip/take page is applied, so skip 0 and
			// take 3 give the three newest matching actions.
			var results = _repository.GetListOrdered(ia => sessionIds.Contains(ia.SessionId) && contextIds.Contains(ia.ContextId), pagination, ia => ia.CreationTime, ascending: false);
			if (results == null)
			{
				return null;
			}
			return _mapper.MapList(results);
		}

		public IEnumerable<IEntityModelError> ValidateBeforeSave(ActionTracking action)
		{
			return action.Validate(_modelAnomalyFactory);
		}

		public void Save(ActionTracking action)
		{
			Logger.Trace("Attempts to save Session with id " + action.Id);

			// The errors are materialised once, so validation runs a single time for both the Any
			// check and the exception payload.
			var errors = ValidateBeforeSave(action).ToList();
			if (errors.Any())
			{
				throw new DataValidationException(action.PrintableIdentifier, "The object can't be saved with its current values", errors);
			}

			var actionTrackingRecord = _mapper.ReverseMap(action);
			_repository.Save(actionTrackingRecord);

			// Copies back the key the repository set on the record during Save.
			action.Id = actionTrackingRecord.ActionTrackingId;
		}

		public void SaveList(IList<ActionTracking> actions)
		{

			// Every entity is validated before anything is mapped or saved, so one invalid entity
			// aborts the whole batch and this method persists nothing.
			foreach (var action in actions)
			{
				var errors = ValidateBeforeSave(action).ToList();
				if (errors.Any())
				{
					throw new DataValidationException(action.PrintableIdentifier, "The object can't be saved with its current values", errors);
				}
			}

			var actionTrackingRecords = _mapper.ReverseMapList(actions);

			_repository.SaveList(actionTrackingRecords);

			// Relies on ReverseMapList keeping the records in the same order as actions, so index
			// i pairs each entity with its own record. A null record, a key still at 0, or an
			// entity that already has a different id stops the loop. Entities before the failing
			// index have already received their ids.
			for (var i = 0; i < actionTrackingRecords.Count; i++)
			{
				var actionResult = actions[i];
				var actionRecord = actionTrackingRecords[i];

				if (actionRecord == null)
				{
					throw new TechnicalException(TechnicalExceptionCodesEnum.InvalidOperation, "Null object returned from DAL after Save");
				}

				if (actionRecord.ActionTrackingId == 0)
				{
					throw new TechnicalException(TechnicalExceptionCodesEnum.InvalidOperation, "Null id or default value id returned from DAL after Save");
				}

				if (actionResult.Id.HasValue && actionResult.Id != actionRecord.ActionTrackingId)
				{
					throw new TechnicalException(TechnicalExceptionCodesEnum.InvalidOperation, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
				}

				actionResult.Id = actionRecord.ActionTrackingId;
			}
		}

		public void DeleteListPhysical(List<ActionTracking> actions)
		{
			if (actions == null)
			{
				throw new System.ArgumentNullException(nameof(actions));
			}

			// This runs before the empty check, so an empty list passes and then returns without
			// reaching the repository.
			if (actions.Any(e => e.Id == null))
			{
				throw new System.ArgumentException("Unable to delete Impact analysis instance object with primary key = null");
			}

			if (!actions.Any())
			{
				return;
			}

			Logger.Trace("Attempts to delete a list of " + actions.Count + " impact analysis instances");

			var actionTrackingRecords = _mapper.ReverseMapList(actions);
			_repository.DeleteList(actionTrackingRecords);

			// Ids are cleared only after DeleteList returns; if it throws, the entities keep their
			// ids.
			foreach (var e in actions)
			{
				e.Id = null;
			}
		}

		public void DeletePhysical(ActionTracking action)
		{
			// Logs before the null check; the null-conditional access lets a null action reach the
			// ArgumentNullException below.
			Logger.Trace("Attempts to delete action with id " + action?.Id);

			if (action == null)
			{
				throw new System.ArgumentNullException(nameof(action));
			}

			if (action.Id == null)
			{
				throw new System.ArgumentException("Unable to delete impactAnalysisInstance object with primary key = null");
			}

			var actionTrackingRecord = _mapper.ReverseMap(action);
			_repository.Delete(actionTrackingRecord);

			action.Id = null;
		}
	}
}

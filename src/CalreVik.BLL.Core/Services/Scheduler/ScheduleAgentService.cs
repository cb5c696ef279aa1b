namespace CalreVik.BLL.Core.Services.Scheduler
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using Framework.Cache;
	using Framework.Exceptions.Functional;
	using Framework.Exceptions.Technical;
	using Framework.ModelValidation;
	using NLog;

	using BLL.Core.Entities.Scheduler;
	using BLL.Core.ModelValidation;
	using BLL.Core.Services.Abstractions.Common;
	using BLL.Core.Services.Globalization.Abstractions;
	using DAL.Repository.Abstractions;
	using BLL.Core.Mapping.DALToBLL.Scheduler;

	/// <summary>
	/// Keeps agents in memory in one cached collection keyed by id; every write path must update or
	/// remove the cache entry after the repository call, or readers keep seeing stale agents.
	/// </summary>
	public class ScheduleAgentService : IScheduleAgentService
	{
		private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

		private readonly CacheServiceIndexedList _cacheService;
		private readonly IEntityModelErrorFactory _modelAnomalyFactory;
		private readonly IScheduleAgentsRecordRepository _repository;
		private readonly ScheduleAgentsRecordDALToBLLMapper _mapper;
		private readonly IEntityTranslationProvider _entityTranslationProvider;

		private const string CacheableItemKey = "ScheduleAgentsCollectionKey";

		public ScheduleAgentService(CacheServiceIndexedList cacheService,
			IEntityModelErrorFactory modelAnomalyFactory,
			IScheduleAgentsRecordRepository repository,
			ScheduleAgentsRecordDALToBLLMapper mapper,
			IEntityTranslationProvider entityTranslationProvider)
		{
			_cacheService = cacheService;
			_repository = repository;
			_mapper = mapper;
			_entityTranslationProvider = entityTranslationProvider;
			_modelAnomalyFactory = modelAnomalyFactory;
		}

		/// <summary>
		/// Gets a list of all of the ScheduleAgents and caches them in the _cacheService
		/// </summary>
		/// <returns></returns>
		public IEnumerable<ScheduleAgent> GetAll()
		{
			// The first call loads every agent from the repository and indexes it by Id; later
			// calls read the cached collection until ClearCache runs.
			return _cacheService.GetEnumerable(CacheableItemKey, () => _repository.GetAll(), _mapper, e => e.Id);
		}

		/// <summary>
		/// Attempts to get a ScheduleAgent by id, invoking the database the first time only,
		/// afterwards pulling it from the cache
		/// </summary>
		/// <param name="id">
		/// The ScheduleAgent id to search for.
		/// </param>
		/// <param name="allowNonExisting">If the entity does not exist in the database,
		/// if set to True it will return null,
		/// if set to False it will throw an exception</param>
		/// <param name="forceReload"></param>
		/// <returns></returns>
		public ScheduleAgent GetById(long id, bool allowNonExisting = false, bool forceReload = false)
		{
			//Check ForceReload
			if (forceReload && _cacheService.ContainsItemCollection(CacheableItemKey))
			{
				//Reload data from database
				var identifier = _repository.GetById(id);

				//If Record does exist in DB
				if (identifier != null)
				{
					//Remap it
					var bllObject = _mapper.Map(identifier);

					//And add or update current object in cache
					_cacheService.AddOrUpdateItem(CacheableItemKey, bllObject.Id, bllObject);
				}
			}

			// When forceReload was asked but the collection was never cached, no single-row
			// refresh happens, because this call loads the whole table anyway.
			return _cacheService.GetItem(CacheableItemKey,
				() => _repository.GetAll(),
				_mapper,
				e => e.Id,
				id,
				allowNonExisting);
		}

		public ScheduleAgent GetByName(string name)
		{
			// Matching on InternalName is exact and case-sensitive, unlike Exists; with duplicate
			// names the first cached agent wins, and null means none matched.
			return GetAll().FirstOrDefault(f => f.InternalName == name);
		}

		/// <summary>
		/// Clears cache
		/// </summary>
		public void ClearCache()
		{
			_cacheService.Cleanup(CacheableItemKey);
		}

		/// <summary>
		/// Saves the specified ScheduleAgent object to the database
		/// </summary>
		/// <param name="scheduleAgent">The ScheduleAgent object.</param>
		/// <exception cref="CalreVik.Framework.Exceptions.Functional.DataValidationException">if some of the object propreties are not valid</exception>
		public void Save(ScheduleAgent scheduleAgent)
		{
			// The id is still null for a new agent at this point, so the trace shows an empty id.
			Logger.Trace("Attempts to save ScheduleAgent with id " + scheduleAgent.Id);

			// Validation runs before mapping so an invalid agent never reaches the repository or
			// the cache.
			var modelFactoryErrors = ValidateBeforeSave(scheduleAgent).ToList();
			if (modelFactoryErrors.Any())
			{
				throw new DataValidationException(scheduleAgent.PrintableIdentifier,
					"The object can't be saved with its current values", modelFactoryErrors);
			}

			//Convert it to DAL object
			var identifier = _mapper.ReverseMap(scheduleAgent);


			//Save it to database table
			_repository.Save(identifier);

			//Update id to the BLL copy after database insert so it's identical in database and memory
			scheduleAgent.Id = identifier.ScheduleAgentId;

			//Add or update current object in cache
			_cacheService.AddOrUpdateItem(CacheableItemKey, scheduleAgent.Id, scheduleAgent);

		}

		/// <summary>
		/// All agents are validated before anything is written, so one invalid item stops the whole
		/// batch with nothing saved.
		/// </summary>
		public void SaveList(IList<ScheduleAgent> scheduleAgents)
		{
			foreach (var e in scheduleAgents)
			{
				var modelFactoryErrors = ValidateBeforeSave(e).ToList();
				if (modelFactoryErrors.Any())
				{
					throw new DataValidationException(e.PrintableIdentifier,
						"The object can't be saved with its current values", modelFactoryErrors);
				}
			}

			var entities = _mapper.ReverseMapList(scheduleAgents);

			_repository.SaveList(entities);
			// This relies on the DAL list keeping the same order and count as the input, because
			// ids are copied back by position.
			for (int i = 0; i < entities.Count; i++)
			{
				var bllObject = scheduleAgents[i];
				var dalObject = entities[i];

				if (dalObject == null)
				{
					throw new TechnicalException(TechnicalExceptionCodesEnum.UnableToSaveObjectToDatabase, "Null object returned from DAL after Save");
				}

				// An id of 0 means the repository did not assign a key, and caching under 0 would
				// mix unsaved agents together.
				if (dalObject.ScheduleAgentId == 0)
				{
					throw new TechnicalException(TechnicalExceptionCodesEnum.UnableToSaveObjectToDatabase, "Null id or default value id returned from DAL after Save");
				}

				// An existing agent must get its own id back; if it doesn't, the two lists are out
				// of step and pairing by index would put ids on the wrong objects.
				if (bllObject.Id != null && bllObject.Id != dalObject.ScheduleAgentId)
				{
					throw new TechnicalException(TechnicalExceptionCodesEnum.UnableToSaveObjectToDatabase, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
				}

				bllObject.Id = dalObject.ScheduleAgentId;

				//Add or update current object in cache
				_cacheService.AddOrUpdateItem(CacheableItemKey, bllObject.Id, bllObject);
			}
		}

		public IEnumerable<IEntityModelError> ValidateBeforeSave(ScheduleAgent scheduleAgent)
		{
			return scheduleAgent.Validate(_modelAnomalyFactory);
		}

		/// <summary>
		/// Deletes the specified ScheduleAgent object in the database.
		/// </summary>
		/// <param name="scheduleAgent">The ScheduleAgent object.</param>
		/// <exception cref="System.ArgumentNullException">if the ScheduleAgent object is null</exception>
		/// <exception cref="System.ArgumentException">if the ScheduleAgent object is non persistent (no primary key)</exception>
		public void DeletePhysical(ScheduleAgent scheduleAgent)
		{

			// The null-conditional keeps the trace from throwing before the null check below.
			Logger.Trace("Attempts to delete ScheduleAgent with id " + scheduleAgent?.Id);

			if (scheduleAgent == null)
			{
				throw new ArgumentNullException("scheduleAgent");
			}

			if (scheduleAgent.Id == null)
			{
				throw new ArgumentException("Unable to delete ScheduleAgent object with primary key = null");
			}

			// The row is read back first so a missing row raises a TechnicalException instead of a
			// silent no-op delete.
			var identifier = _repository.GetById(scheduleAgent.Id.Value);
			if (identifier == null)
			{
				throw new TechnicalException(TechnicalExceptionCodesEnum.ObjectNotDeletedFromDatabase, "The DAL object ScheduleAgent with Id " + scheduleAgent.Id + " does not exist");
			}

			//Delete it on database
			_repository.Delete(identifier);

			//Remove current object from cache
			_cacheService.RemoveItem<long?, ScheduleAgent>(CacheableItemKey, scheduleAgent.Id);

			//Set BLL object primary to null so that he knows he is no longer persisted
			scheduleAgent.Id = null;
		}

		/// <summary>
		/// Builds a stub holding only the id, so deletion goes through the same lookup and cache
		/// removal as the object overload.
		/// </summary>
		public void DeletePhysical(long scheduleAgentId)
		{
			var scheduleAgent = new ScheduleAgent(_entityTranslationProvider)
			{
				Id = scheduleAgentId
			};
			DeletePhysical(scheduleAgent);
		}

		public void DeleteListPhysical(IList<ScheduleAgent> scheduleAgents)
		{
			if (scheduleAgents == null)
			{
				throw new ArgumentNullException("scheduleAgents");
			}

			// This check runs before the empty check, but an empty list passes it anyway and
			// returns with no repository call.
			if (scheduleAgents.Any(e => e.Id == null))
			{
				throw new ArgumentException("Unable to delete ScheduleAgent object with primary key = null");
			}

			if (!scheduleAgents.Any())
				return;

			Logger.Trace("Attempts to delete a list of " + scheduleAgents.Count + " scheduleAgents");

			var entities = _mapper.ReverseMapList(scheduleAgents);

			_repository.DeleteList(entities);
			// The cache is cleared only after DeleteList returns, so if the delete fails the
			// cached agents stay in place.
			foreach (var scheduleAgent in scheduleAgents)
			{
				//Remove current object from cache
				_cacheService.RemoveItem<long?, ScheduleAgent>(CacheableItemKey, scheduleAgent.Id);
				//Set BLL object primary to null so that he knows he is no longer persisted
				scheduleAgent.Id = null;
			}

		}

		/// <summary>
		/// True when another agent has this text as its InternalName or its label, ignoring case;
		/// currentId excludes the agent being edited, and a null currentId checks against all of
		/// them.
		/// </summary>
		public bool Exists(string label, long? currentId)
		{
			return GetAll().Any(d => (string.Equals(d.InternalName, label, StringComparison.OrdinalIgnoreCase) ||
									string.Equals(d.GetLabel(), label, StringComparison.OrdinalIgnoreCase)) &&
									d.Id != currentId);
		}
	}
}

namespace CalreVik.BLL.Core.Services.Scheduler
{
	using BLL.Core.ModelValidation;
	using BLL.Core.Services.Abstractions.Common;
	using DAL.Repository.Abstractions;
	using Entities.Scheduler;
	using Framework.Exceptions.Functional;
	using Framework.Exceptions.Technical;
	using Framework.ModelValidation;
	using NLog;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Mapping.DALToBLL.Scheduler;

	/// <summary>
	/// Unlike agents, connectors are never cached: every read goes to the repository, so the delete
	/// and save paths have no cache to keep in step.
	/// </summary>
	public class ScheduleConnectorService : IScheduleConnectorService
	{

		private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

		private readonly IEntityModelErrorFactory _entityModelErrorFactory;
		private readonly IScheduleConnectorRepository _repository;
		private readonly ScheduleConnectorDALToBLLMapper _mapper;

		public ScheduleConnectorService(IEntityModelErrorFactory entityModelErrorFactory,
			IScheduleConnectorRepository repository, ScheduleConnectorDALToBLLMapper mapper)
		{
			_entityModelErrorFactory = entityModelErrorFactory;
			_mapper = mapper;
			_repository = repository;
		}

		/// <summary>
		/// Deletes the specified schedule connector object in the database.
		/// </summary>
		/// <param name="scheduleConnectors">The schedule connector object.</param>
		/// <exception cref="System.ArgumentNullException">if the schedule connector object is null</exception>
		/// <exception cref="System.ArgumentException">if the schedule connector object is non persistent (no primary key)</exception>
		public void DeleteListPhysical(List<ScheduleConnector> scheduleConnectors)
		{
			// A null list is an error, but an empty one just returns after the id check with no
			// repository call.
			if (scheduleConnectors == null)
			{
				throw new ArgumentNullException(nameof(scheduleConnectors));
			}

			// Any connector without a key rejects the whole list before any delete reaches the
			// repository.
			if (scheduleConnectors.Any(e => e.Id == null))
			{
				throw new ArgumentException("Unable to delete Schedule Connector with primary key = null");
			}

			if (!scheduleConnectors.Any())
				return;

			Logger.Trace("Attempts to delete a list of " + scheduleConnectors.Count + " Schedule Connector");

			var entities = _mapper.ReverseMapList(scheduleConnectors);

			_repository.DeleteList(entities);
			// Ids are cleared only after DeleteList returns, so if it throws the objects still
			// show as persisted.
			foreach (var scheduleConnector in scheduleConnectors)
			{
				scheduleConnector.Id = null;
			}
		}

		/// <summary>
		/// Deletes the specified schedule connector object in the database.
		/// </summary>
		/// <param name="scheduleConnector">The schedule connector object.</param>
		/// <exception cref="System.ArgumentNullException">if the schedule connector object is null</exception>
		/// <exception cref="System.ArgumentException">if the schedule connector object is non persistent (no primary key)</exception>
		public void DeletePhysical(ScheduleConnector scheduleConnector)
		{

			Logger.Trace("Attempts to delete scheduleConnector with id " + scheduleConnector?.Id);

			if (scheduleConnector == null)
			{
				throw new ArgumentNullException(nameof(scheduleConnector));
			}

			if (scheduleConnector.Id == null)
			{
				throw new ArgumentException("Unable to delete scheduleConnector object with primary key = null");
			}

			// The DAL object is built from the BLL copy rather than read back from the store, so
			// deleting an id that has no row gets no existence check here.
			var identifier = _mapper.ReverseMap(scheduleConnector);

			//Delete it on database
			_repository.Delete(identifier);

			//Set BLL object primary to null so that he knows he is no longer persisted
			scheduleConnector.Id = null;
		}

		/// <summary>
		/// Gets a list of all of the schedule connectors
		/// </summary>
		/// <returns></returns>
		public IEnumerable<ScheduleConnector> GetAll()
		{

			var entities = _repository.GetAll();
			return _mapper.MapList(entities);
		}

		/// <summary>
		/// Gets all the schedule connectors for a specific user
		/// </summary>
		/// <returns></returns>
		public IEnumerable<ScheduleConnector> GetAllForSpecificUser(long userId)
		{
			// Shared connectors go to everyone; unshared ones go only to their creator. The
			// !s.IsShared term is redundant but does no harm.
			var records = _repository.GetList(s => s.IsShared || (!s.IsShared && s.CreationUserId == userId)); //Filter by shared or user id
			return _mapper.MapList(records);
		}

		/// <summary>
		/// Attempts to get a schedule connector by id from the database
		/// </summary>
		/// <param name="id">
		/// the schedule connector id to search for.
		/// </param>
		/// <param name="allowNonExisting">If the entity does not exist in the database,
		/// if set to True it will return null,
		/// if set to False it will throw an exception</param>
		/// <param name="forceReload"></param>
		/// <returns>
		/// The ScheduleConnector object.
		/// </returns>
		public ScheduleConnector GetById(long id, bool allowNonExisting = false, bool forceReload = false)
		{
			// forceReload has no effect here because every lookup already reads the repository.
			var record = _repository.GetById(id);
			if (record != null)
			{

				var bllObject = _mapper.Map(record);
				return bllObject;
			}

			if (allowNonExisting)
				return null;

			// A missing row throws unless allowNonExisting is set, and then the caller gets null.
			throw new MissingElementException(id.ToString(), typeof(ScheduleConnector),
				"Unable to retrieve requested object from the database ");
		}

		public List<ScheduleConnector> GetByTechnology(long technologyId)
		{
			var records = _repository.GetList(ef => ef.ScheduleTechnologyId == technologyId);
			// A null result from the repository passes through as null rather than an empty list,
			// so callers must handle both.
			if (records == null)
				return null;

			return _mapper.MapList(records);
		}

		public List<ScheduleConnector> GetByTechnologyAndAgent(long technologyId, long agentId)
		{
			var records = _repository.GetList(ef => ef.ScheduleTechnologyId == technologyId && ef.ScheduleAgentId == agentId);
			if (records == null)
				return null;

			return _mapper.MapList(records);
		}

		public IEnumerable<ScheduleConnector> GetByTechnologyForSpecificUser(long technologyId, long userId)
		{
			// This uses the same shared-or-creator rule as GetAllForSpecificUser, narrowed to one
			// technology.
			var records = _repository.GetList(ef => ef.ScheduleTechnologyId == technologyId && (ef.IsShared || (!ef.IsShared && ef.CreationUserId == userId)));
			if (records == null)
				return null;

			return _mapper.MapList(records);
		}

		public IEnumerable<IEntityModelError> ValidateBeforeSave(ScheduleConnector scheduleConnector)
		{
			return scheduleConnector.Validate(_entityModelErrorFactory);
		}

		/// <summary>
		/// Saves the specified schedule connector object to the database
		/// </summary>
		/// <param name="scheduleConnector">The schedule connector object.</param>
		/// <exception cref="CalreVik.Framework.Exceptions.Functional.DataValidationException">if some of the object propreties are not valid</exception>
		public void Save(ScheduleConnector scheduleConnector)
		{
			Logger.Trace("Attempts to save ScheduleConnector with id " + scheduleConnector.Id);

			var modelFactoryErrors = ValidateBeforeSave(scheduleConnector).ToList();
			if (modelFactoryErrors.Any())
			{
				throw new DataValidationException(scheduleConnector.PrintableIdentifier,
					"The object can't be saved with its current values", modelFactoryErrors);
			}

			//Convert it to DAL object
			var identifier = _mapper.ReverseMap(scheduleConnector);

			//Save it to database table
			_repository.Save(identifier);

			//Update id to the BLL copy after database insert so it's identical in database and memory
			scheduleConnector.Id = identifier.ScheduleConnectorId;
		}

		/// <summary>
		/// Saves the specified list of schedule connector objects to the database
		/// </summary>
		/// <param name="scheduleConnectors">The schedule connector object.</param>
		/// <exception cref="CalreVik.Framework.Exceptions.Functional.DataValidationException">if some of the object propreties are not valid</exception>
		/// <exception cref="CalreVik.Framework.Exceptions.Technical.TechnicalException">if something gone wrong, unable to save the object</exception>
		public void SaveList(IList<ScheduleConnector> scheduleConnectors)
		{
			// Every connector is validated first, so any invalid element rejects the whole batch
			// before mapping or saving.
			foreach (var element in scheduleConnectors)
			{
				var modelFactoryErrors = ValidateBeforeSave(element).ToList();
				if (modelFactoryErrors.Any())
				{
					throw new DataValidationException(element.PrintableIdentifier,
						"The object can't be saved with its current values", modelFactoryErrors);
				}
			}

			//Convert it to DAL object
			var entities = _mapper.ReverseMapList(scheduleConnectors);

			//Save it to database table
			_repository.SaveList(entities);
			// Ids are copied back by index, which assumes the saved list keeps the input's order
			// and length.
			for (int i = 0; i < entities.Count; i++)
			{
				var bllObject = scheduleConnectors[i];
				var dalObject = entities[i];

				if (dalObject == null)
				{
					throw new TechnicalException(TechnicalExceptionCodesEnum.UnableToSaveObjectToDatabase, "Null object returned from DAL after Save");
				}

				// A zero id means the store assigned no key; e.g. a new connector still at 0 after
				// SaveList counts as a failed save.
				if (dalObject.ScheduleConnectorId == 0)
				{
					throw new TechnicalException(TechnicalExceptionCodesEnum.UnableToSaveObjectToDatabase, "Null id or default value id returned from DAL after Save");
				}

				// A connector that already had an id must keep it, or pairing by position is no
				// longer reliable.
				if (bllObject.Id != null && bllObject.Id != dalObject.ScheduleConnectorId)
				{
					throw new TechnicalException(TechnicalExceptionCodesEnum.UnableToSaveObjectToDatabase, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
				}

				bllObject.Id = dalObject.ScheduleConnectorId;

			}
		}

		/// <summary>
		/// Names are compared ignoring case across all connectors, shared or not; connectionId
		/// leaves out the connector being edited.
		/// </summary>
		public bool ExistsName(string name, long? connectionId)
		{
			return GetAll().Any(r => string.Equals(r.Name, name, StringComparison.OrdinalIgnoreCase) && connectionId != r.Id);
		}
	}
}

/*
 * Reads, saves and physically deletes StoredProcedureExecutionFailed entities through a
 * repository, using the mapper to convert to and from StoredProcedureExecutionsFailedRecord rows.
 * Saves validate each entity with the model error factory before mapping, then copy the id set on
 * the persisted record back onto the entity. The in-error query takes its day limit from
 * application settings, and lookups by id are split into batches before querying. List saves rely
 * on the mapper keeping the input order, since ids are reattached by index.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Mapping.DALToBLL.Technical;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.Contracts.Constants;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Core.Services.Technical
{
    public class StoredProcedureExecutionsFailedService : IStoredProcedureExecutionsFailedService
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly IStoredProcedureExecutionsFailedRecordRepository _repository;
        /// <summary>
        /// Supplies the default number of expiration days that GetAllProcedureInError passes to the
        /// repository.
        /// </summary>
        private readonly IApplicationSettingHelperService _applicationSettingHelperService;
        private readonly StoredProcedureExecutionsFailedRecordDALToBLLMapper _mapper;
        public StoredProcedureExecutionsFailedService(IEntityModelErrorFactory modelAnomalyFactory, IStoredProcedureExecutionsFailedRecordRepository repository, IApplicationSettingHelperService applicationSettingHelperService, StoredProcedureExecutionsFailedRecordDALToBLLMapper mapper)
        {
            _modelAnomalyFactory = modelAnomalyFactory;
            _repository = repository;
            _applicationSettingHelperService = applicationSettingHelperService;
            _mapper = mapper;
        }
        public IEnumerable<StoredProcedureExecutionFailed> GetAll()
        {
            var records = _repository.GetAll();
            return _mapper.MapList(records);
        }
        /// <summary>
        /// Get all the stored procedures instances that hasn't been retried by the user and
        /// that were created after the period used to delete the old procedures
        /// </summary>
        /// <param name="applyExpirationDays">Expirations days are only applied when the user opens the page.</param>
        public IEnumerable<StoredProcedureExecutionFailed> GetAllProcedureInError(bool applyExpirationDays = true)
        {
            // When applyExpirationDays is false, 0 is passed in place of the configured days. How
            // the repository treats 0 decides which records come back.
            int expirationDays = applyExpirationDays ? _applicationSettingHelperService.GetDefaultStoredProcedureExpirationDays() : 0;
            var records = _repository.GetAllProcedureInError(expirationDays);
            return _mapper.MapList(records);
        }
        /// <summary>
        /// By default a missing record throws MissingElementException, carrying the id as text.
        /// Null is returned only when allowNonExisting is true.
        /// </summary>
        public StoredProcedureExecutionFailed GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            StoredProcedureExecutionsFailedRecord record = _repository.GetById(id);
            if (record != null)
                return _mapper.Map(record);
            else
            {
                if (allowNonExisting)
                    return null;
                else
                    throw new MissingElementException(id.ToString(), typeof(StoredProcedureExecutionFailed),
                        "Unable to retrieve requested object from the database ");
            }
        }

        public List<StoredProcedureExecutionFailed> GetByIds(List<long> storedProcedureExecutionIds, bool excludeDeleted = true)
        {
            var results = new List<StoredProcedureExecutionsFailedRecord>();
            // Ids are queried in the batches that SplitList produces for
            // SettingConsts.MaximumElementsForCriteria, which keeps each Contains criterion
            // bounded. Results are concatenated in batch order, so they need not follow the order
            // of the input ids.
            foreach (var ids in storedProcedureExecutionIds.SplitList(SettingConsts.MaximumElementsForCriteria))
            {
                // With excludeDeleted, a record counts as deleted when either DeleteUserId or
                // DeleteTime is set. With false, matches are returned whether deleted or not.
                results.AddRange(_repository.GetList(e => ids.Contains(e.StoredProcedureExecutionsFailedId) && (!excludeDeleted || (e.DeleteUserId == null && e.DeleteTime == null))));
            }
            return _mapper.MapList(results);
        }
        public void Save(StoredProcedureExecutionFailed storedProcedureExecutionFailed)
        {
            Logger.Trace("Attempts to save StoredProcedureExecutionFailed with id " + storedProcedureExecutionFailed.Id);
            // Every entity is validated here, since no delete flag bypasses it. Any error throws
            // before the repository is touched.
            var modelErrors = ValidateBeforeSave(storedProcedureExecutionFailed).ToList();
            if (modelErrors.Any())
                throw new DataValidationException(storedProcedureExecutionFailed.PrintableIdentifier,
                "The object can't be saved with its current values", modelErrors);
            var record = this._mapper.ReverseMap(storedProcedureExecutionFailed);
            _repository.Save(record);
            // The id held by the record after the repository save is copied back, so a new entity
            // picks up its generated key.
            storedProcedureExecutionFailed.Id = record.StoredProcedureExecutionsFailedId;
        }
        public void SaveList(IList<StoredProcedureExecutionFailed> storedProcedureExecutionsFailed)
        {
            // All entities are validated first, so a single invalid one prevents the whole list
            // from being saved.
            foreach (var storedProcedureExecutionFailed in storedProcedureExecutionsFailed)
            {
                var modelErrors = ValidateBeforeSave(storedProcedureExecutionFailed).ToList();
                if (modelErrors.Any())
                    throw new DataValidationException(storedProcedureExecutionFailed.PrintableIdentifier,
                    "The object can't be saved with its current values", modelErrors);
            }

            var daos = _mapper.ReverseMapList(storedProcedureExecutionsFailed);
            _repository.SaveList(daos);
            //reconnect BLL entities to modified DAL entities
            for (var i = 0; i < daos.Count; i++)
            {
                var storedProcedureExecutionFailed = storedProcedureExecutionsFailed[i];
                var dao = daos[i];

                // Record i must belong to entity i. A null record or id 0 means the save returned
                // no usable key, and an entity that already had an id must get the same one back.
                // Each of these cases throws a TechnicalException.
                if (dao == null)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DalItemNull, "Null object returned from DAL after Save");
                if (dao.StoredProcedureExecutionsFailedId == 0)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.DalItemNull, "Null id or default value id returned from DAL after Save");
                if (storedProcedureExecutionFailed.Id != default)
                {
                    if (storedProcedureExecutionFailed.Id != dao.StoredProcedureExecutionsFailedId)
                        throw new TechnicalException(TechnicalExceptionCodesEnum.DalItemNull, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                storedProcedureExecutionFailed.Id = dao.StoredProcedureExecutionsFailedId;
            }
        }

        /// <summary>
        /// Validation is delegated to the entity, which receives the factory used to build model
        /// errors.
        /// </summary>
        public IEnumerable<IEntityModelError> ValidateBeforeSave(StoredProcedureExecutionFailed impactAnalysisInstance)
        {
            return impactAnalysisInstance.Validate(_modelAnomalyFactory);
        }
        public void DeletePhysical(StoredProcedureExecutionFailed storedProcedureExecutionFailed)
        {
            Logger.Trace("Attempts to delete storedProcedureExecutionFailed with id " + storedProcedureExecutionFailed?.Id);
            if (storedProcedureExecutionFailed == null)
                throw new ArgumentNullException(nameof(storedProcedureExecutionFailed));
            if (storedProcedureExecutionFailed.Id == null)
                throw new ArgumentException("Unable to delete StoredProcedureExecutionFailed object with primary key = null");
            // The record handed to the repository is built from the entity itself rather than
            // loaded by id, so no existence check happens here. The entity's id is then cleared to
            // null.
            var record = this._mapper.ReverseMap(storedProcedureExecutionFailed);
            _repository.Delete(record);
            storedProcedureExecutionFailed.Id = default;
        }

        public void DeleteListPhysical(IList<StoredProcedureExecutionFailed> storedProcedureExecutionsFailed)
        {
            if (storedProcedureExecutionsFailed == null)
                throw new ArgumentNullException(nameof(storedProcedureExecutionsFailed));
            // Null ids are rejected before the empty-list check. An empty list returns without
            // calling the repository.
            if (storedProcedureExecutionsFailed.Any(e => e.Id == null))
                throw new ArgumentException("Unable to delete StoredProcedureExecutionsFailed instance object with primary key = null");
            if (!storedProcedureExecutionsFailed.Any())
                return;
            Logger.Trace("Attempts to delete a list of " + storedProcedureExecutionsFailed.Count + " stored procedure execution failed instances");
            var daos = _mapper.ReverseMapList(storedProcedureExecutionsFailed);
            _repository.DeleteList(daos);
            // Ids are cleared only after DeleteList returns, so if it throws, the entities keep
            // their ids.
            foreach (var storedProcedureExecutionFailed in storedProcedureExecutionsFailed)
            {
                storedProcedureExecutionFailed.Id = null;
            }


        }
    }
}

/*
 * Reads, saves, bulk-saves and physically deletes field values, converting between the business
 * `FieldValue` and the data `FieldValuesRecord` through the mapper. Every save path first
 * validates the items not flagged with `DeleteAtNextSave` and throws before anything is written if
 * one is invalid. List saves then start a background refresh of the uncrossed temporary table for
 * the affected metadata ids. They also copy the generated ids back onto the business objects by
 * position. `SetScheduleExecutionIdsToNull` chains the schedule execution lookup, the field value
 * query and a bulk save that skips the table refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.DynamicGrid;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.DynamicGrid;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6.UnitOfWork;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using NLog;
using MoreLinq;

namespace CalreVik.BLL.Core.Services.Meta
{
    public class FieldValueService : IFieldValueService, IFieldValueScheduleExecutionSetter
    {
        #region Properties
        private readonly FieldValuesRecordDALToBLLMapper _mapper;
        private readonly IFieldValuesRecordRepository _repository;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly IScheduleExecutionService _scheduleExecutionService;
        private readonly IUncrossedTableUpdateService _uncrossedTableUpdateService;
        private readonly IApplicationSettingHelperService _applicationSettingHelperService;
        private readonly IFieldService _fieldService;
        /// <summary>
        /// One static logger is shared by every instance; it only writes trace messages before
        /// saves and deletes.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        #endregion

        #region Constructors
        public FieldValueService(IFieldValuesRecordRepository repository, FieldValuesRecordDALToBLLMapper mapper, IEntityModelErrorFactory modelAnomalyFactory, IScheduleExecutionService scheduleExecutionService, IUncrossedTableUpdateService uncrossedTableUpdateService, IApplicationSettingHelperService applicationSettingHelperService, IFieldService fieldService)
        {
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
            _scheduleExecutionService = scheduleExecutionService;
            _uncrossedTableUpdateService = uncrossedTableUpdateService;
            _applicationSettingHelperService = applicationSettingHelperService;
            _fieldService = fieldService;
        }
        #endregion

        #region Methods
        public IEnumerable<FieldValue> GetAll()
        {
            return _mapper.MapList(_repository.GetAll());
        }

        /// <summary>
        /// A missing record gives null by default, or a `MissingElementException` when
        /// `allowNonExisting` is false.
        /// </summary>
        public FieldValue GetById(long id, bool allowNonExisting = true)
        {
            var record = _repository.GetById(id);
            if (record == null)
            {
                if (!allowNonExisting)
                {
                    throw new MissingElementException(id, typeof(FieldValue), "The FieldValue entity with id " + id + " does not exists");
                }
                else
                {
                    return null;
                }
            }
            return _mapper.Map(record);

        }

        public IEnumerable<FieldValue> GetByFieldId(long fieldId, bool allowNonExisting = true)
        {
            // Only rows that are not logically deleted are returned, meaning both `DeleteUserId`
            // and `DeleteTime` are null.
            var record = _repository.GetList(fv => fv.FieldId == fieldId && fv.DeleteUserId == null && fv.DeleteTime == null);
            if (record == null)
            {
                if (!allowNonExisting)
                {
                    throw new MissingElementException(fieldId, typeof(FieldValue), "No fieldValue entity with fieldId " + fieldId + " exists");
                }
                else
                {
                    return null;
                }
            }
            return _mapper.MapList(record);
        }

        /// <summary>
        /// The ids are nullable, so `Contains` matches directly against the nullable
        /// `ScheduleExecutionId` column. With `allowDeleted` true, logically deleted rows are
        /// included. Otherwise a row must have both delete columns null.
        /// </summary>
        public IEnumerable<FieldValue> GetByScheduleExecutionIds(List<long?> scheduleExecutionIds, bool allowDeleted = true, bool allowNonExisting = true)
        {
            var record = _repository.GetList(fv => scheduleExecutionIds.Contains(fv.ScheduleExecutionId) && (allowDeleted == true || fv.DeleteUserId == null && fv.DeleteTime == null));
            if (record == null)
            {
                if (!allowNonExisting)
                {
                    // The ids are joined with commas for the message, for example [3, 8] becomes
                    // "3,8".
                    var concatenatedIdString = string.Join(',', scheduleExecutionIds);
                    throw new MissingElementException(concatenatedIdString, typeof(FieldValue), "No fieldValue entity with scheduleExecutionIds in " + concatenatedIdString + " exists");
                }
                else
                {
                    return null;
                }
            }
            return _mapper.MapList(record);
        }


        /// <summary>
        /// Items flagged `DeleteAtNextSave` skip validation and go through the same mapping and
        /// repository save as ordinary items. Only the log message differs.
        /// </summary>
        public void Save(FieldValue fieldValue)
        {
            if (!fieldValue.DeleteAtNextSave)
            {
                Logger.Trace("Attempts to save FieldValue with id " + fieldValue.Id);

                var valueBeforeSave = ValidateBeforeSave(fieldValue).ToList();
                if (valueBeforeSave.Any())
                {
                    throw new DataValidationException(fieldValue.PrintableIdentifier, "The object can't be saved with its current values", valueBeforeSave);
                }
            }
            else
            {
                Logger.Trace("Attempts to logical delete FieldValue with id " + fieldValue.Id);
            }
            FieldValuesRecord record = _mapper.ReverseMap(fieldValue);

            _repository.Save(record);

            // After a flagged save the object loses its Id and its flag is cleared, so it reads as
            // unsaved. Otherwise it takes the id assigned to the record.
            if (fieldValue.DeleteAtNextSave)
            {
                fieldValue.Id = null;
                fieldValue.DeleteAtNextSave = false;
            }
            else
            {
                fieldValue.Id = record.FieldValueId;
            }
        }

        public void SaveList(IList<FieldValue> fieldValues)
        {
            // All items are validated before anything is written, so one invalid item stops the
            // whole list.
            foreach (var fieldValue in fieldValues.Where(u => !u.DeleteAtNextSave))
            {
                var valueBeforeSave = ValidateBeforeSave(fieldValue).ToList();
                if (valueBeforeSave.Any())
                {
                    throw new DataValidationException(fieldValue.PrintableIdentifier, "The object can't be saved with its current values", valueBeforeSave);
                }
            }            
            var records = _mapper.ReverseMapList(fieldValues);

            _repository.SaveList(records);

            // The refresh runs on a separate task that is not awaited. `SaveList` returns before
            // it finishes, and exceptions inside it do not reach the caller.
            this.RefreshTemporaryTableAfterFieldValuesInsertOrUpdate(records);
            this.RefreshBllEntities(fieldValues, records);
        }

        private void RefreshTemporaryTableAfterFieldValuesInsertOrUpdate(List<FieldValuesRecord> fieldValueRecords)
        {
            // `new Task` plus `Start` queues the delegate on the current task scheduler. The
            // record list is captured and read later on another thread.
            var refreshTask = new System.Threading.Tasks.Task(() => { RefreshUpdatedMetadata(fieldValueRecords); });
            refreshTask.Start();
        }

        private void RefreshUpdatedMetadata(List<FieldValuesRecord> fieldValueRecords)
        {
            // Records without a metadata id are ignored and duplicates collapse. For example,
            // metadata ids 5, 5, null and 7 give [5, 7].
            var affectedMetadataIds = fieldValueRecords
                .Where(fvr => fvr.MetadataId.HasValue)
                .Select(fvr => fvr.MetadataId.Value)
                .Distinct()
                .ToList();

            // No affected metadata means no refresh call is made.
            if (!affectedMetadataIds.Any())
            {
                return;
            }
            this._uncrossedTableUpdateService.RefreshTemporaryTableAfterFieldValuesUpdate(new FieldValuesChangesParameters
            {
                MetadataIds = affectedMetadataIds
            });
        }

        private void RefreshParentFieldColumns(List<FieldValuesRecord> fieldValueRecords)
        {
            var fieldIdsToCheck = fieldValueRecords.Select(fv => fv.FieldId).ToList();
            // The parent field ids are deduplicated, then each one gets its own refresh call with
            // a one-element list.
            var parentFieldIdsToRefresh = this._fieldService.GetAllParentFields(fieldIdsToCheck).Select(pf => pf.Id).Distinct();
            if (parentFieldIdsToRefresh.Any())
            {
                foreach (var fieldId in parentFieldIdsToRefresh)
                {
                    this._uncrossedTableUpdateService.RefreshReferenceFieldsInTemporaryTable(new ReferenceFieldRefreshParameter
                    {
                        FieldIds = new List<long> { fieldId.Value }
                    });
                }
            }
        }

        public void BulkSaveList(IList<FieldValue> fieldValues, bool commit = true, bool updateUncrossedTable = true)
        {
            // Records are written in chunks of this size. For example, 2500 records with a batch
            // size of 1000 make batches of 1000, 1000 and 500.
            var batchSize = this._applicationSettingHelperService.GetDefaultBatchSizeForBulkSave();

            foreach (var fieldValue in fieldValues.Where(u => !u.DeleteAtNextSave))
            {
                var valueBeforeSave = ValidateBeforeSave(fieldValue).ToList();
                if (valueBeforeSave.Any())
                {
                    throw new DataValidationException(fieldValue.PrintableIdentifier, "The object can't be saved with its current values", valueBeforeSave);
                }
            }
            var records = _mapper.ReverseMapList(fieldValues);
            // Each batch uses its own unit of work resolved from the container and disposed after
            // the batch. A failure in a later batch therefore leaves earlier committed batches in
            // place.
            foreach (var batchRecords in records.Batch(batchSize))
            {
                using (IUnitOfWork<CalreVik7Entities> _unitOfWork = DependencyLocator.Container.Resolve<IUnitOfWork<CalreVik7Entities>>())
                {
                    _unitOfWork.Repository<FieldValuesRecord>().SaveList(batchRecords);
                    // When `commit` is false, each batch is saved into its unit of work but
                    // `Commit` is not called before disposal.
                    if (commit)
                    {
                        _unitOfWork.Commit();
                    }
                }
            }
            // With `updateUncrossedTable` false, no background refresh is started. The ids are
            // still copied back below.
            if (updateUncrossedTable)
            {
                this.RefreshTemporaryTableAfterFieldValuesInsertOrUpdate(records);
            }
            // This relies on the records coming back in the same order as `fieldValues`.
            this.RefreshBllEntities(fieldValues, records);
        }

        public IEnumerable<IEntityModelError> ValidateBeforeSave(FieldValue fieldValue)
        {
            // The entity validates itself using the error factory. Callers materialise the result
            // with `ToList` before checking it.
            return fieldValue.Validate(_modelAnomalyFactory);
        }

        public void DeletePhysical(FieldValue fieldValue)
        {
            // Checks run in order: null argument, missing Id, then no stored record. Each one
            // throws before anything is deleted.
            if (fieldValue == null) throw new ArgumentNullException(nameof(fieldValue));
            Logger.Trace("Attempts to delete FieldValue with id " + fieldValue.Id);
            if (!fieldValue.Id.HasValue)
            {
                throw new ArgumentException("Unable to delete FieldValue object with primary key = null");
            }

            var record = _repository.GetById(fieldValue.Id.Value);

            if (record == null)
            {
                throw new MissingElementException(fieldValue.Id, typeof(FieldValue), "The DAL object FieldValue with Id " + fieldValue.Id + " does not exist");
            }

            _repository.Delete(record);

            // Clearing the Id marks the object as no longer persisted.
            fieldValue.Id = null;
        }

        public void DeleteListPhysical(IList<FieldValue> fieldValues)
        {
            if (fieldValues == null)
            {
                throw new ArgumentNullException(nameof(fieldValues));
            }
            // The Id check runs before the empty check, so an empty list passes it trivially and
            // then returns without logging.
            if (fieldValues.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete FieldValue object with primary key = null");
            }
            if (!fieldValues.Any())
            {
                return;
            }
            Logger.Trace("Attempts to delete a list of " + fieldValues.Count + " fieldValues");

            // Unlike `DeletePhysical`, records are built from the business objects and deleted
            // without first being loaded from the repository.
            var records = _mapper.ReverseMapList(fieldValues);

            _repository.DeleteList(records);

            foreach (var fieldValue in fieldValues)
            {
                fieldValue.Id = null;
            }
        }
        
        public void SetScheduleExecutionIdsToNull(long? scheduleId)
        {
            // A null schedule id is rejected before any query runs.
            if (!scheduleId.HasValue)
            {
                throw new ArgumentNullException(nameof(scheduleId));
            }
            var scheduleExecutionIds = this._scheduleExecutionService.GetByScheduleIdFromDatabase(scheduleId.Value).Select(s => s.Id).ToList();
            // The default `allowDeleted` is used, so logically deleted field values are also
            // detached from the schedule executions.
            var fieldValues = this.GetByScheduleExecutionIds(scheduleExecutionIds).ToList();
            fieldValues.ForEach(fv => {
                fv.ScheduleExecutionId = null;
            });
            // The changes are committed per batch, and the uncrossed table refresh is skipped.
            this.BulkSaveList(fieldValues, true, false);
        }

        /// <summary>
        /// Business objects and records are paired by index, so both lists must have the same
        /// order. The loop runs over the record count, so `fieldValues` must have at least that
        /// many items.
        /// </summary>
        private void RefreshBllEntities(IList<FieldValue> fieldValues, IList<FieldValuesRecord> fieldValueRecords)
        {
            for (var i = 0; i < fieldValueRecords.Count; i++)
            {
                var fieldValue = fieldValues[i];
                var fieldValueRecord = fieldValueRecords[i];
                // A null record or an id of 0 means the data layer did not return a saved row.
                // Either case throws.
                if (fieldValueRecords[i] == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.QueryDidReturnEmptyResult,
                        "Null object returned from DAL after Save");
                }
                if (fieldValueRecords[i].FieldValueId == 0)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.QueryDidReturnEmptyResult,
                        "Null id or default value id returned from DAL after Save");
                }

                // An object that already had an id must match its record's id. For example, Id 12
                // paired with record id 15 throws, because the lists are misaligned.
                if (fieldValues[i].Id != null && fieldValues[i].Id != fieldValueRecords[i].FieldValueId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.QueryDidReturnEmptyResult,
                        "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }


                // Flagged items only have their flag reset and keep their current Id. Saved items
                // take the record's id and `LanguageId`.
                if (fieldValue.DeleteAtNextSave)
                {
                    fieldValue.DeleteAtNextSave = false;
                }
                else
                {
                    fieldValue.Id = fieldValueRecord.FieldValueId;
                    fieldValue.LanguageId = fieldValueRecord.LanguageId;
                }
            }
        }
        #endregion
    }
}

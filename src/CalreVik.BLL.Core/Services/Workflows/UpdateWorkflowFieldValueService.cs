/*
 * Moves workflow field-value update records between the data layer and business entities. Every
 * read fetches records from the repository and converts them with the mapper. Saves validate each
 * entity first, reverse-map it to a record, persist it, then copy the repository-assigned key back
 * onto the business entity. Physical deletes require a key and set the entity's Id back to null
 * once the repository call returns.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Consts;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using NLog;
using System.Linq.Expressions;

namespace CalreVik.BLL.Core.Services.Workflows
{
    public class UpdateWorkflowFieldValueService : IUpdateWorkflowFieldValueService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly UpdateWorkflowFieldValuesRecordDALToBLLMapper _mapper;
        private readonly IUpdateWorkflowFieldValuesRecordRepository _repository;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;

        public UpdateWorkflowFieldValueService(IUpdateWorkflowFieldValuesRecordRepository repository, UpdateWorkflowFieldValuesRecordDALToBLLMapper mapper, IEntityModelErrorFactory modelAnomalyFactory)
        {
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
        }

        public IEnumerable<UpdateWorkflowFieldValue> GetAll()
        {
            return _mapper.MapList(_repository.GetAll());
        }

        public IEnumerable<UpdateWorkflowFieldValue> GetByWorkflow(long workflowId)
        {
            return _mapper.MapList(_repository.GetList(r => r.WorkflowId == workflowId));
        }

        /// <summary>
        /// Splits the ids into chunks of SqlExecutionConsts.OptimizedNumberOfItemsForSqlInClause
        /// and runs one repository query per chunk, concatenating the results. For example, if the
        /// constant were 1,000, then 2,500 ids would run three queries of 1,000, 1,000 and 500 ids.
        /// An empty list runs no query and returns an empty list.
        /// </summary>
        public List<UpdateWorkflowFieldValue> GetAllByFieldValuesIds(IList<long> fieldValuesIds)
        {
            var toRet = new List<UpdateWorkflowFieldValue>();

            foreach (long[] ids in fieldValuesIds.Chunk(SqlExecutionConsts.OptimizedNumberOfItemsForSqlInClause))
            {
                var updWkfValues = _repository.GetList(r => ids.Contains(r.FieldValueId));

                var updWkfValuesBll = _mapper.MapList(updWkfValues);

                toRet.AddRange(updWkfValuesBll);
            }
            return toRet;
        }

        /// <summary>
        /// When no record exists, the result depends on allowNonExisting. The default (true)
        /// returns null. Passing false throws a TechnicalException with ValueNotFound.
        /// </summary>
        public UpdateWorkflowFieldValue GetById(long id, bool allowNonExisting = true)
        {
            UpdateWorkflowFieldValuesRecord updateWorkflowFieldValueDal = _repository.GetById(id);
            if (updateWorkflowFieldValueDal == null)
            { 
                if (!allowNonExisting)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.ValueNotFound, $"The UpdateWorkflowFieldValue entity with id {id} does not exists");
                else return null;
            }
            return _mapper.Map(updateWorkflowFieldValueDal);
        }

        public UpdateWorkflowFieldValue GetByFieldValueId(long fieldValueId)
        {
            // Only the first record whose FieldValueId matches is mapped, even if several records
            // share that field value.
            UpdateWorkflowFieldValuesRecord updateWorkflowFieldValueDal = _repository.GetFirst(r => r.FieldValueId == fieldValueId);
            return _mapper.Map(updateWorkflowFieldValueDal);
        }


        public void Save(UpdateWorkflowFieldValue updateWorkflowFieldValue)
        {
            Logger.Trace($"Attempts to save UpdateWorkflowFieldValue with id {updateWorkflowFieldValue.Id}");
            // Validation runs before reverse-mapping so that an invalid entity is never handed to
            // the repository.
            var errors = ValidateBeforeSave(updateWorkflowFieldValue).ToList();
            if (errors.Any())
            {
                throw new DataValidationException(updateWorkflowFieldValue.PrintableIdentifier, "The object can't be saved with its current values", errors);
            }

            UpdateWorkflowFieldValuesRecord updWkfFieldValRecord = _mapper.ReverseMap(updateWorkflowFieldValue);

            _repository.Save(updWkfFieldValRecord);

            // Reads the key from the record after the repository save, so a new entity picks up
            // the key the data layer assigned to it.
            updateWorkflowFieldValue.Id = updWkfFieldValRecord.UpdateWorkflowFieldValuesId;
        }

        public void SaveList(IList<UpdateWorkflowFieldValue> updateWorkflowFieldValues)
        {
            // All items are validated before any is mapped or saved. A single invalid item throws
            // and leaves the whole list unsaved.
            foreach (UpdateWorkflowFieldValue uwfv in updateWorkflowFieldValues)
            {
                var errors = ValidateBeforeSave(uwfv).ToList();
                if (errors.Any())
                {
                    throw new DataValidationException(uwfv.PrintableIdentifier, "The object can't be saved with its current values", errors);
                }
            }

            List<UpdateWorkflowFieldValuesRecord> mapped = _mapper.ReverseMapList(updateWorkflowFieldValues);

            _repository.SaveList(mapped);

            // Pairs each saved record with the business item at the same index, so the mapper and
            // repository must keep the list's order and count. A zero key means the data layer
            // assigned none.
            for (int i = 0; i < mapped.Count; i++)
            {
                if (mapped[i] is null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.UndefinedException, "Null object returned from DAL after Save");
                }
                if (mapped[i].UpdateWorkflowFieldValuesId == 0 )
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.UndefinedException, "Null id or default value id returned from DAL after Save");
                }
                // An item that already had an Id must get the same key back. For example, an item
                // with Id 5 whose record returns 7 throws instead of being overwritten.
                if (updateWorkflowFieldValues[i].Id != null && updateWorkflowFieldValues[i].Id != mapped[i].UpdateWorkflowFieldValuesId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.UndefinedException, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                }

                updateWorkflowFieldValues[i].Id = mapped[i].UpdateWorkflowFieldValuesId;
            }
        }

        /// <summary>
        /// Delegates to the entity's own Validate, passing the error factory used to build the
        /// returned errors.
        /// </summary>
        public IEnumerable<IEntityModelError> ValidateBeforeSave(UpdateWorkflowFieldValue updateWorkflowFieldValue)
        {
            return updateWorkflowFieldValue.Validate(_modelAnomalyFactory);
        }

        public void DeletePhysical(UpdateWorkflowFieldValue updateWorkflowFieldValue)
        {
            // Uses ?. so the trace line runs before the null check without throwing itself.
            Logger.Trace($"Attempts to delete UpdateWorkflowFieldValue with id {updateWorkflowFieldValue?.Id}");
            if (updateWorkflowFieldValue == null)
            {
                throw new ArgumentNullException(nameof(updateWorkflowFieldValue));
            }

            if (updateWorkflowFieldValue.Id == null)
            {
                throw new ArgumentException($"Unable to delete {nameof(UpdateWorkflowFieldValue)} object with primary key = null");
            }

            // Reloads the record to confirm it exists, and deletes that loaded record rather than
            // a mapped copy.
            var updWkfFieldValue = _repository.GetById(updateWorkflowFieldValue.Id.Value);
            if (updWkfFieldValue == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.ValueNotFound, $"The DAL object {nameof(UpdateWorkflowFieldValue)} with Id {updateWorkflowFieldValue.Id} does not exist");
            }

            _repository.Delete(updWkfFieldValue);

            // Clearing the Id marks the entity as no longer persisted.
            updateWorkflowFieldValue.Id = null;
        }

        public void DeletePhysical(long updateWorkflowFieldValueId)
        {
            // Builds an entity holding only the key, so it passes through the same null-key and
            // existence checks. An unknown id throws ValueNotFound.
            UpdateWorkflowFieldValue updWkfFieldVal = new UpdateWorkflowFieldValue { Id = updateWorkflowFieldValueId };

            DeletePhysical(updWkfFieldVal);
        }

        public void DeleteListPhysical(IList<UpdateWorkflowFieldValue> updateWorkflowFieldValues)
        {
            if (updateWorkflowFieldValues == null)
            {
                throw new ArgumentNullException(nameof(updateWorkflowFieldValues));
            }

            // This check runs before the empty-list return. An empty list passes it, because Any
            // finds no item.
            if (updateWorkflowFieldValues.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException($"Unable to delete {nameof(UpdateWorkflowFieldValue)} object with primary key = null");
            }

            if (!updateWorkflowFieldValues.Any()) return;

            Logger.Trace($"Attempts to delete a list of {updateWorkflowFieldValues.Count} {nameof(updateWorkflowFieldValues)}");

            // Unlike the single-item delete, no existence lookup is made. The records are
            // reverse-mapped from the given entities and deleted in one repository call.
            List<UpdateWorkflowFieldValuesRecord> daos = _mapper.ReverseMapList(updateWorkflowFieldValues);

            _repository.DeleteList(daos);

            foreach (UpdateWorkflowFieldValue td in updateWorkflowFieldValues)
            {
                td.Id = null;
            }
        }

    }
}

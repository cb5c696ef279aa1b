using Autofac;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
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
using System.Threading.Tasks;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.DAL.EF6.UnitOfWork;
using MoreLinq;

namespace CalreVik.BLL.Core.Services.Associations
{
    /// <summary>
    /// Service that allows fetching, saving and deleting AssociationInstanceElement entities
    /// </summary>
    public class AssociationInstanceElementService : IAssociationInstanceElementService
    {
        private readonly AssociationElementsRecordDALToBLLMapper _mapper;
        private readonly IAssociationElementsRecordRepository _repository;
        private readonly IEntityModelErrorFactory _modelAnomalyFactory;
        private readonly IApplicationSettingHelperService _applicationSettingHelperService;

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public AssociationInstanceElementService(IAssociationElementsRecordRepository repository,
            AssociationElementsRecordDALToBLLMapper mapper,
            IEntityModelErrorFactory modelAnomalyFactory,
            IApplicationSettingHelperService applicationSettingHelperService)
        {
            _repository = repository;
            _mapper = mapper;
            _modelAnomalyFactory = modelAnomalyFactory;
            _applicationSettingHelperService = applicationSettingHelperService;
        }

        /// <summary>
        /// Loads all AssociationInstanceElement elements
        /// </summary>
        /// <returns>All AssociationInstanceElement instances</returns>
        public IEnumerable<AssociationInstanceElement> GetAll()
        {
            return _mapper.MapList(_repository.GetAll());
        }

        /// <summary>
        /// Gets an AssociationInstanceElement using its identifier
        /// </summary>
        /// <param name="id">The identifier of the AssociationInstanceElement</param>
        /// <param name="allowNonExisting">Indicates if the method can return null when the AssociationInstanceElement does not exist,
        /// or if a MissingElementException should be thrown instead.</param>
        /// <returns>The AssociationInstanceElement matching the specified id</returns>
        public AssociationInstanceElement GetById(long id, bool allowNonExisting = true)
        {
            var element = _repository.GetById(id);
            if (element == null)
            {
                if (allowNonExisting)
                {
                    return null;
                }
                // With allowNonExisting false, a missing id is an error for the caller instead of
                // a null result.
                throw new MissingElementException(id, typeof(AssociationInstanceElement), "The DAL object AssociationElement with Id " + id + " does not exist");
            }
            return _mapper.Map(element);
        }

        /// <summary>
        /// Gets all association instance elements that correspond to a particular meta-data value in a specific column
        /// </summary>
        /// <param name="metadataIds">Ids of values for any text column on any row of data</param>
        /// <returns>All association instance elements that contains a specific</returns>
        public List<AssociationInstanceElement> GetByMetadataIds(List<long> metadataIds)
        {
            var results = new List<AssociationElementsRecord>();

            /* 2023-07-10 Add splitting the call into chunks of a certain size, in order not to blow up the memory of the server
             * due to the size of SQL statement issued by this method, for high volume of data */
            Parallel.ForEach(IEnumerableTools.SplitList(metadataIds, SettingConsts.MaximumElementsForCriteria), new ParallelOptions { MaxDegreeOfParallelism = 2 },
                ids =>
                {
                    var records = _repository.GetList(e => ids.Contains(e.MetadataId));
                    // The repository calls run in parallel, but List is not thread-safe, so the
                    // appends to the shared list are serialized.
                    lock (results)
                    {
                        results.AddRange(records);
                    }
                });

            return _mapper.MapList(results);
        }

        /// <summary>
        /// Gets all association instance elements that correspond to the intersection of a particular set of meta-data value ids and a specific 
        /// set of link termination ids
        /// </summary>
        /// <param name="metadataIds">Ids of values for any text column on any row of data</param>
        /// <param name="linkTerminationIds">Ids of link terminations that a specific row must belong to</param>
        /// <returns>All association instance elements that contains a specific</returns>
        public IEnumerable<AssociationInstanceElement> GetByMetadataIdsAndLinkTerminationIds(List<long> metadataIds, List<long> linkTerminationIds)
        {
            var results = _repository.GetByMetadataIdsAndLinkTerminationIds(metadataIds, linkTerminationIds);
            return _mapper.MapList(results);
        }

        /// <summary>
        /// Saves a AssociationInstanceElement: updates it if it already exists, otherwise inserts it
        /// </summary>
        /// <param name="associationInstanceElement">The AssociationInstanceElement to save</param>
        public void Save(AssociationInstanceElement associationInstanceElement)
        {
            Logger.Trace("Attempts to save AssociationInstanceElement with id "+associationInstanceElement.Id);
            
            // Validation runs before mapping, so an invalid element never reaches the repository.
            var modelAnomalies = ValidateBeforeSave(associationInstanceElement).ToList();
            if (modelAnomalies.Any())
            {
                throw new DataValidationException(associationInstanceElement.PrintableIdentifier, "The object can't be saved with its current values", modelAnomalies);
            }

            var associationInstanceElementRecord = _mapper.ReverseMap(associationInstanceElement);
            _repository.Save(associationInstanceElementRecord);
            // This copies back the key the repository set on the record, so after an insert a new
            // element carries its stored id.
            associationInstanceElement.Id = associationInstanceElementRecord.AssociationElementId;
        }

        /// <summary>
        /// Saves a collection of AssociationInstanceElement objects: updates the ones that already exists, insert the ones that do not exist
        /// </summary>
        /// <param name="associationInstanceElements">The collection of AssociationInstanceElement objects to save.</param>
        public void SaveList(IList<AssociationInstanceElement> associationInstanceElements)
        {
            // Every element is validated before anything is mapped or saved, so one invalid
            // element rejects the whole list with nothing written.
            foreach (var associationInstanceElement in associationInstanceElements)
            {
                var modelAnomalies = ValidateBeforeSave(associationInstanceElement).ToList();
                if (modelAnomalies.Any())
                {
                    throw new DataValidationException(associationInstanceElement.PrintableIdentifier, "The object can't be saved with its current values", modelAnomalies);
                }
            }

            var associationInstanceElementRecords = _mapper.ReverseMapList(associationInstanceElements);
            _repository.SaveList(associationInstanceElementRecords);
            // This writes the stored ids back onto the caller's elements, matched by position.
            RefreshBllEntities(associationInstanceElementRecords, associationInstanceElements);
        }

        /// <summary>
        /// Saves the elements in batches sized by the application setting, each batch in its own
        /// unit of work, then writes the stored ids back onto the elements.
        /// </summary>
        public void BulkSaveList(IList<AssociationInstanceElement> associationInstanceElements, bool commit = true)
        {
            var defaultBatchSize = _applicationSettingHelperService.GetDefaultBatchSizeForBulkSave();
            // 2022-01-20: When saving 150K+ association instance elements would run SaveList with a commit, we would get a mysterious error 
            // "Transaction is not valid when saving AssociationElementsRecord", as if the EF transaction would lose the validity, e.g. close the connection.
            // So we plan to bulk save then in batches.

            foreach (var associationInstanceElement in associationInstanceElements)
            {
                // Every element is validated up front, so a validation failure throws before the
                // first batch is written.
                var modelAnomalies = ValidateBeforeSave(associationInstanceElement).ToList();
                if (modelAnomalies.Any())
                {
                    throw new DataValidationException(associationInstanceElement.PrintableIdentifier, "The object can't be saved with its current values", modelAnomalies);
                }
            }

            var associationInstanceElementRecords = _mapper.ReverseMapList(associationInstanceElements);
            // Batch yields chunks of at most defaultBatchSize records, so 5,000 records with a
            // batch size of 2,000 give three batches of 2,000, 2,000 and 1,000, and each one runs
            // in its own unit of work.
            var batches = associationInstanceElementRecords.Batch(defaultBatchSize); // for MoreLinq

            foreach (var batch in batches)
            {
                // A fresh unit of work is resolved from the container for each batch and disposed
                // after it, so each batch is saved through its own repository instead of through
                // _repository.
                using (var unitOfWork = DependencyLocator.Container.Resolve<IUnitOfWork<CalreVik7Entities>>())
                {
                    var repository = unitOfWork.Repository<AssociationElementsRecord>();

                    var records = batch.ToList();
                    repository.SaveList(records);

                    // When commit is false, no batch is committed inside this loop.
                    if (commit)
                    {
                        unitOfWork.Commit();
                    }
                }
            }

            // This runs only after every batch has been saved, so an exception in a later batch
            // leaves the BLL ids unchanged, even though earlier batches may already have been
            // committed.
            RefreshBllEntities(associationInstanceElementRecords, associationInstanceElements);
        }

        /// <summary>
        /// After some DAL save operation where BLL entities may have been created, 
        /// reassign transient entity ids to the newly saved Ids in the DAL persistance sota,
        /// for the whole list.
        /// </summary>
        /// <param name="associationElementRecords">DAL list of entities</param>
        /// <param name="associationInstanceElements">BLL list of entities</param>
        private void RefreshBllEntities(IList<AssociationElementsRecord> associationElementRecords, 
            IList<AssociationInstanceElement> associationInstanceElements)
        {
            // Records and elements are matched by index, so this relies on ReverseMapList keeping
            // the order and count of the BLL list.
            for(int i = 0; i < associationElementRecords.Count; i++)
            { 
                if (associationElementRecords[i] == null)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.EMPTY_RESULT_WHEN_SAVING_DATA,
                        $"Null object returned from DAL after Save");
                }
                // An id of 0 means the DAL gave back no key for the saved record. Copying it would
                // turn the element into one that looks persisted with a bogus id.
                if (associationElementRecords[i].AssociationElementId == 0)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.EMPTY_RESULT_WHEN_SAVING_DATA,
                        $"Null id or default value id returned from DAL after Save");
                }
                // An element that already had an id must keep the same id after the save. Only
                // elements without an id, which are new inserts, take on a new one.
                if(associationInstanceElements[i].Id.HasValue && 
                    associationInstanceElements[i].Id != associationElementRecords[i].AssociationElementId)
                {
                    throw new TechnicalException(TechnicalExceptionCodesEnum.EMPTY_RESULT_WHEN_SAVING_DATA,
                        $"Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");    
                }

                associationInstanceElements[i].Id = associationElementRecords[i].AssociationElementId;
            }
        }

        public IEnumerable<IEntityModelError> ValidateBeforeSave(AssociationInstanceElement associationInstanceElement)
        {
            return associationInstanceElement.Validate(_modelAnomalyFactory);
        }

        public void DeletePhysical(AssociationInstanceElement associationInstanceElement)
        {
            // The null-conditional operator lets this trace line run before the null check below.
            Logger.Trace("Attempts to delete AssociationInstanceElement with id " + associationInstanceElement?.Id);
            if (associationInstanceElement == null)
            {
                throw new ArgumentNullException(nameof(associationInstanceElement));
            }
            if (!associationInstanceElement.Id.HasValue)
            {
                throw new ArgumentException("Unable to delete AssociationInstanceElement object with primary key = null");
            }
            // The record is loaded again by id before deleting, so a missing row raises
            // MissingElementException instead of a repository error.
            var record = _repository.GetById(associationInstanceElement.Id.Value);
            if (record == null)
            {
                throw new MissingElementException(associationInstanceElement.Id, typeof(AssociationInstanceElement), "The DAL object AssociationElement with Id " + associationInstanceElement.Id + " does not exist");
            }
            _repository.Delete(record);
            // The id is cleared so the element no longer counts as persisted. Saving it again
            // would insert a new record.
            associationInstanceElement.Id = null;
        }

        public void DeleteListPhysical(IList<AssociationInstanceElement> associationInstanceElements)
        {
            if (associationInstanceElements == null)
            {
                throw new ArgumentNullException(nameof(associationInstanceElements));
            }
            // The id check runs before the empty-list check. An empty list passes it, since Any
            // finds nothing, and then returns without touching the repository.
            if (associationInstanceElements.Any(e => !e.Id.HasValue))
            {
                throw new ArgumentException("Unable to delete AssociationInstanceElement object with primary key = null");
            }
            if (!associationInstanceElements.Any())
            {
                return;
            }

            Logger.Trace("Attempts to delete a list of "+associationInstanceElements.Count+" associationInstanceElements");
            // Unlike DeletePhysical, this maps the elements straight to records without loading
            // them first, so ids that do not exist are not reported here.
            var records = _mapper.ReverseMapList(associationInstanceElements);
            _repository.DeleteList(records);
            foreach (var associationInstanceElement in associationInstanceElements)
            {
                // Ids are cleared only after DeleteList returns, so if it fails the elements keep
                // their ids.
                associationInstanceElement.Id = null;
            }
        }
    }
}

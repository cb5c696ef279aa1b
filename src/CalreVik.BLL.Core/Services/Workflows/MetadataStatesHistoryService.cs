using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Core.Utilities;
using CalreVik.Contracts.Constants.Workflows;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using NLog;

namespace CalreVik.BLL.Core.Services.Workflows
{
  public class MetadataStatesHistoryService : IMetadataStatesHistoryService
  {
    private readonly MetadataStatesHistoriesRecordDALToBLLMapper _mapper;
    private readonly IMetadataStatesHistoriesRecordRepository _repository;
    private readonly IEntityModelErrorFactory _modelAnomalyFactory;
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();


    #region Constructor(s)

    public MetadataStatesHistoryService(IMetadataStatesHistoriesRecordRepository repository, 
        MetadataStatesHistoriesRecordDALToBLLMapper mapper, IEntityModelErrorFactory modelAnomalyFactory)
    {
      _repository = repository;
      _mapper = mapper;
      _modelAnomalyFactory = modelAnomalyFactory;
    }
    #endregion

    #region Basic CRUD
    /// <summary>
    /// Gets all metadataStatesHistorys in database
    /// </summary>
    public IEnumerable<MetadataStatesHistory> GetAll()
    {
      return _mapper.MapList(_repository.GetAll());
    }

    /// <summary>
    /// Retrieve the MetadataStatesHistory with the corresponding Id from the database
    /// </summary>
    /// <param name="id">The id of the attempted retrieved MetadataStatesHistory</param>
    /// <returns>Returns the fetched MetadataStatesHistory</returns>
    public MetadataStatesHistory GetById(long id, bool allowNonExisting = true)
    {

      var realAnomaly = _repository.GetById(id);
      if (realAnomaly == null)
      {
        // With allowNonExisting left at true, a missing id returns null; passing false makes it
        // throw EntityNotFound.
        if (!allowNonExisting)
        {
          throw new TechnicalException(TechnicalExceptionCodesEnum.EntityNotFound,
            "The MetadataStatesHistory entity with id " + id + " does not exists");
        }

        return null;
      }
      return _mapper.Map(realAnomaly);
    }

    /// <summary>
    /// Save (create or update) a MetadataStatesHistory object with all its attributes
    /// </summary>
    /// <remarks>The object must be valid to be save with the method</remarks>
    /// <param name="metadataStatesHistory">The metadataStatesHistory to save</param>
    /// <exception cref="DataValidationException"></exception>
    public void Save(MetadataStatesHistory metadataStatesHistory)
    {
      Logger.Trace("Attempts to save MetadataStatesHistory with id " + metadataStatesHistory.Id);
      //before we save, we attempt to validate completely the object
      var modelErrors = ValidateBeforeSave(metadataStatesHistory).ToList();

      // Any validation error stops the save, and all errors are carried in the exception.
      if (modelErrors.Any())
        throw new DataValidationException(metadataStatesHistory.PrintableIdentifier, "The object can't be saved with its current values", modelErrors);

      // The record is mapped only after validation passes; the id the repository sets on it is
      // copied back to the caller's object below.
      var metadataStatesHistoryRecord = _mapper.ReverseMap(metadataStatesHistory);
      _repository.Save(metadataStatesHistoryRecord);
      //reassign the generated id to our object
      metadataStatesHistory.Id = metadataStatesHistoryRecord.MetadataStatesHistoryId;
    }

    /// <summary>
    /// Save a list of MetadataStatesHistory objects with all their attributes
    /// </summary>
    /// <remarks>The object must be valid to be save with the method</remarks>
    /// <param name="metadataStatesHistorys">The list of metadataStatesHistorys to save</param>
    /// <exception cref="DataValidationException"></exception>
    public void SaveList(IList<MetadataStatesHistory> metadataStatesHistorys)
    {
      //before we save, we attempt to validate completely the object
      foreach (var metadataStatesHistory in metadataStatesHistorys)
      {
        // Every item is validated before anything is mapped or saved, so one invalid item stops
        // the whole list and nothing is written.
        var modelErrors = ValidateBeforeSave(metadataStatesHistory).ToList();
        if (modelErrors.Any())
          throw new DataValidationException(metadataStatesHistory.PrintableIdentifier, "The object can't be saved with its current values", modelErrors);

      }

      //we map and save
      var metadataStatesHistorySavingList = _mapper.ReverseMapList(metadataStatesHistorys); //we keep the list so we can get the generated ids
      // The saving list is kept after this call because the loop below reads the generated ids
      // from these same record objects.
      _repository.SaveList(metadataStatesHistorySavingList);

      //error case
      for (int i = 0; i < metadataStatesHistorySavingList.Count; i++)
      {
        if (metadataStatesHistorySavingList[i] == null)
          throw new TechnicalException(TechnicalExceptionCodesEnum.SavingTechnicalFailure,
            "Null object returned from DAL after Save");

        // A default id after saving means the DAL did not assign one, so it could not be written
        // back to the BLL item.
        if (metadataStatesHistorySavingList[i].MetadataStatesHistoryId == default)
          throw new TechnicalException(TechnicalExceptionCodesEnum.SavingTechnicalFailure,
            "Null id or default value id returned from DAL after Save");

        // The DAL list is matched to the input list by position, so ReverseMapList and SaveList
        // must keep the same order and count. An item that already had an id must get that same id
        // back; a new item takes whatever id the DAL produced.
        if (metadataStatesHistorys[i].Id.HasValue && metadataStatesHistorys[i].Id !=
                        metadataStatesHistorySavingList[i].MetadataStatesHistoryId)
          throw new TechnicalException(TechnicalExceptionCodesEnum.SavingTechnicalFailure,
            "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
        //assign id to the BLL originating object
        metadataStatesHistorys[i].Id = metadataStatesHistorySavingList[i].MetadataStatesHistoryId;
      }
    }

    /// <summary>
    /// Helper method for other saving methods
    /// </summary>
    public IEnumerable<IEntityModelError> ValidateBeforeSave(MetadataStatesHistory metadataStatesHistory)
    {
      return metadataStatesHistory.Validate(_modelAnomalyFactory);
    }
    #endregion

    #region DELETION
    /// <summary>
    /// Physically delete a MetadataStatesHistory object from the database (no-history)
    /// </summary>
    /// <param name="metadataStatesHistory">The metadataStatesHistory to delete</param>
    public void DeletePhysical(MetadataStatesHistory metadataStatesHistory)
    {
      Logger.Trace($"Attempts to delete MetadataStatesHistory with id {metadataStatesHistory?.Id}");
      if (metadataStatesHistory == null)
        throw new ArgumentNullException(nameof(metadataStatesHistory));

      if (metadataStatesHistory.Id == null)
        throw new ArgumentException("Unable to delete MetadataStatesHistory object with primary key = null");

      // The record is reloaded so that a missing id raises EntityNotFound instead of passing an
      // unloaded record to Delete.
      var metadataStatesHistoryToDelete = _repository.GetById(metadataStatesHistory.Id.Value);
      if (metadataStatesHistoryToDelete == null)
      {
        throw new TechnicalException(TechnicalExceptionCodesEnum.EntityNotFound,
          $"The DAL object MetadataStatesHistory with Id {metadataStatesHistory.Id} does not exist");
      }
      //DAL object deletion
      _repository.Delete(metadataStatesHistoryToDelete);
      // The id is cleared so the object no longer points at a deleted row.
      metadataStatesHistory.Id = default;
    }

    /// <summary>
    /// Physically delete a MetadataStatesHistory object with its ID.
    /// </summary>
    /// <param name="metadataStatesHistoryId">The id of the metadataStatesHistory to delete</param>
    public void DeletePhysical(long metadataStatesHistoryId)
    {
      // A placeholder object carrying only the id is enough, because the overload reloads the
      // record by id before deleting.
      var metadataStatesHistory = new MetadataStatesHistory() { Id = metadataStatesHistoryId };
      DeletePhysical(metadataStatesHistory);
    }

    /// <summary>
    /// Physically delete all the MetadataStatesHistory objects of the list
    /// </summary>
    /// <param name="metadataStatesHistorys">The list of MetadataStatesHistory</param>
    public void DeleteListPhysical(IList<MetadataStatesHistory> metadataStatesHistorys)
    {
      if (metadataStatesHistorys == null)
        throw new ArgumentNullException(nameof(metadataStatesHistorys));

      // The id check runs before the empty check, so a null list throws but an empty list returns
      // without deleting anything.
      if (metadataStatesHistorys.Any(e => !e.Id.HasValue))
      {
        throw new ArgumentException("Unable to delete MetadataStatesHistory object with primary key = null");
      }

      if (!metadataStatesHistorys.Any())
        return;

      Logger.Trace("Attempts to delete a list of " + metadataStatesHistorys.Count + " metadataStatesHistorys");

      // Deletion goes through freshly mapped records, not ones loaded from the database, so an id
      // that does not exist is not caught here as it is in the single-item delete.
      var metadataStatesHistoriesRecordsList = _mapper.ReverseMapList(metadataStatesHistorys);
      _repository.DeleteList(metadataStatesHistoriesRecordsList);

      // Ids are reset only after DeleteList returns, so a failed delete leaves the caller's ids
      // untouched.
      foreach (var metadataStatesHistory in metadataStatesHistorys)
        metadataStatesHistory.Id = default;
    }
    #endregion

    #region Specialized methods
    /// <summary>
    /// Gets the audit states associated with the state
    /// </summary>
    public IList<MetadataStatesHistory> GetByState(long stateId)
    {
      return _mapper.MapList(_repository.GetList(m => m.StateId == stateId));
    }

    /// <summary>
    /// Gets the audit states for the desired related object
    /// </summary>
    public IList<MetadataStatesHistory> GetByRelatedId(long id, TargetWorkflowEnum targetWorkflowEnum)
    {
      // Metadata targets match on MetadataId and Association targets on AssociationId; the same id
      // value can point to different rows in each.
      if (targetWorkflowEnum == TargetWorkflowEnum.Metadata)
        return _mapper.MapList(_repository.GetList(m => m.MetadataId == id));
      if (targetWorkflowEnum == TargetWorkflowEnum.Association)
        return _mapper.MapList(_repository.GetList(m => m.AssociationId == id));
      // A workflow target other than Metadata or Association returns null, not an empty list.
      return default;
    }
    #endregion

    /// <summary>
    /// Gets the latest metadata state for each objects that we passed
    /// </summary>
    public IList<MetadataStatesHistory> GetLatestByIWorkflowApplicableList(List<IWorkflowApplicable> workflowApplicables)
    {
      if (workflowApplicables == null)
        throw new ArgumentNullException(nameof(workflowApplicables));

      List<MetadataStatesHistoriesRecord> recordResults = new List<MetadataStatesHistoriesRecord>();
      // An empty input returns an empty list without calling the repository or resolving a
      // workflow.
      if (!workflowApplicables.Any())
        return new List<MetadataStatesHistory>();

      // The target workflow is taken from the first item only and used for every chunk, so the
      // list is expected to hold items of a single workflow kind.
      var currentWorkflow = WorkflowHelper.GetTargetWorkflow(workflowApplicables.FirstOrDefault());

      // Ids are split into chunks of OptimizedNumberOfItemsForSqlInClause so each repository query
      // keeps its IN clause within that size; results from all chunks are concatenated in chunk
      // order. Every item must have a non-null Id, since Id.Value throws otherwise.
      foreach (var chunkedList in workflowApplicables.Select(e => e.Id.Value).ToList().Chunk(CalreVik.Framework.Consts.SqlExecutionConsts.OptimizedNumberOfItemsForSqlInClause))
      {
        recordResults.AddRange(_repository.GetLastForEntityIds(chunkedList.ToList(), currentWorkflow));
      }
      return _mapper.MapList(recordResults);
    }
  }
}

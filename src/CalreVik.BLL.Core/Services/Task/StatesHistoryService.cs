using CalreVik.BLL.Core.Entities.Tasks;
using CalreVik.BLL.Core.Mapping.DALToBLL.Task;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Task;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using NLog;
using System.Linq.Expressions;

namespace CalreVik.BLL.Core.Services.Task;

/// <summary>
/// Service over the state history rows of tasks. Save and delete keep the Id of the business object
/// in step with the database primary key.
/// </summary>
public class StatesHistoryService(
    IStatesHistoriesRecordRepository repository,
    StatesHistoriesRecordDALToBLLMapper mapper,
    IEntityModelErrorFactory modelAnomalyFactory)
    : IStatesHistoryService
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    private readonly StatesHistoriesRecordDALToBLLMapper _mapper = mapper;
    private readonly IStatesHistoriesRecordRepository _repository = repository;
    private readonly IEntityModelErrorFactory _modelAnomalyFactory = modelAnomalyFactory;

    public IEnumerable<StatesHistory> GetAll()
    {
        // Every history row is mapped. The lookups by task below query the repository with a
        // filter instead.
        return _mapper.MapList(_repository.GetAll());
    }

    /// <summary>
    /// retrieve a single StatesHistory by its Id
    /// </summary>
    /// <param name="id">the Id to look for</param>
    /// <param name="allowNonExisting">if true, if the Id is null or if there is no matching database entity, this method will not whiner and return null. Else, it will throw an exception</param>
    /// <returns>null only if allowNonExisting = true</returns>
    /// <exception cref="TechnicalException">if allowNonExisting = false and the Id is not found</exception>
    public StatesHistory GetById(long id, bool allowNonExisting = true)
    {
        // The non-nullable long parameter means only a missing row can produce the null result.
        var statesHistoryRecord = _repository.GetById(id);
        if (statesHistoryRecord == null)
            if (allowNonExisting)
                return null;
            else
                throw new TechnicalException(TechnicalExceptionCodesEnum.ObjectNotFound,
                    "The StatesHistory entity with id " + id + " does not exists");

        return _mapper.Map(statesHistoryRecord);
    }

    /// <summary>
    /// CREATE or UPDATE a StatesHistory depending on whether its Id is null or not.
    /// After calling Save, the Id property of the given StatesHistory argument has a not-null value corresponding to the DB primary key of the created/updated database entity
    /// </summary>
    public void Save(StatesHistory statesHistory)
    {
        Logger.Trace("Attempts to save StatesHistory with id " + statesHistory.Id);

        // Validation runs before mapping, so invalid histories never reach the repository. All
        // anomalies are reported together.
        var anomalyList = ValidateBeforeSave(statesHistory).ToList();
        if (anomalyList.Any())
            throw new DataValidationException(statesHistory.PrintableIdentifier,
                "The object can't be saved with its current values", anomalyList);

        var statesHistoryRecord = _mapper.ReverseMap(statesHistory);
        _repository.Save(statesHistoryRecord);

        // update the Id of the BLL object, with the Id of the created database entity.
        // the StatesHistory whose Id was null and who is now processed in the database, retrieves the return value :
        // the id of the record
        statesHistory.Id = statesHistoryRecord.StateHistoryId;
    }

    /// <summary>
    /// CREATE or UPDATE a list of StatesHistorys depending on whether its Id is null or not.
    /// After calling SaveList, the Id property of the given StatesHistory objects in the argument list, have a not-null value corresponding to
    /// the DB primary key of the created/updated database entities
    /// </summary>
    public void SaveList(IList<StatesHistory> statesHistorys)
    {
        // All items are validated before anything is written. One invalid item means none of the
        // list is saved.
        foreach (var entity in statesHistorys)
        {
            var anomalyList = ValidateBeforeSave(entity).ToList();
            if (anomalyList.Any())
                throw new DataValidationException(entity.PrintableIdentifier,
                    "The object can't be saved with its current values", anomalyList);
        }

        var statesHistoryRecord = _mapper.ReverseMapList(statesHistorys);
        _repository.SaveList(statesHistoryRecord);

        //restore the Ids of the given StatesHistory objects, with the ids of the created database entities
        // the BLL objects whose Ids were null and who are now processed in the database, retrieve the return values :
        // the ids of the corresponding records
        for (var i = 0; i < statesHistoryRecord.Count; i++)
        {
            if (statesHistoryRecord[i] == null)
                throw new TechnicalException(TechnicalExceptionCodesEnum.ObjectMappingError,
                    "Null object returned from DAL after Save");
            if ((statesHistoryRecord[i].StateHistoryId == 0))
                throw new TechnicalException(TechnicalExceptionCodesEnum.ObjectMappingError,
                    "Null id or default value id returned from DAL after Save");

            // cross-check Ids match
            if (statesHistorys[i].Id != null && statesHistorys[i].Id != statesHistoryRecord[i].StateHistoryId)
                throw new TechnicalException(TechnicalExceptionCodesEnum.ObjectMappingError,
                    "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");

            // switch Ids from BLL objects
            statesHistorys[i].Id = statesHistoryRecord[i].StateHistoryId;
        }
    }

    /// <summary>
    /// check a StatesHistory Object against the mono-object business rules
    /// </summary>
    public IEnumerable<IEntityModelError> ValidateBeforeSave(StatesHistory statesHistory)
    {
        return statesHistory.Validate(_modelAnomalyFactory);
    }

    /// <summary>
    /// DELETE PHYSICAL : remove the entity from the database, and set the primary key of the argument
    /// to null when the delete operation is complete
    /// </summary>
    public void DeletePhysical(StatesHistory statesHistory)
    {
        Logger.Trace("Attempts to delete StatesHistory with id " + statesHistory?.Id);
        if (statesHistory == null)
            throw new ArgumentNullException(nameof(statesHistory));
        if (statesHistory.Id == null)
            throw new ArgumentException("Unable to delete StatesHistory object with primary key = null");

        // The row is loaded first, so an unknown Id fails as ObjectNotFound before Delete is
        // called.
        var statesHistoryRecord = _repository.GetById((long)statesHistory.Id);
        if (statesHistoryRecord == null)
            throw new TechnicalException(TechnicalExceptionCodesEnum.ObjectNotFound,
                "The DAL object StatesHistory with Id " + statesHistory.Id + " does not exist");
        _repository.Delete(statesHistoryRecord);

        // A cleared Id means a later Save of this object would create a new row.
        statesHistory.Id = null;
    }

    /// <summary>
    /// DELETE PHYSICAL : remove the entity from the database, and set the primary key of the argument
    /// to null when the delete operation is complete
    /// </summary>
    public void DeletePhysical(long statesHistoryId)
    {
        // Wraps the key in a bare object so the not-found check and Id reset apply.
        var statesHistory = new StatesHistory { Id = statesHistoryId };
        DeletePhysical(statesHistory);
    }

    /// <summary>
    /// DELETE PHYSICAL A LIST OF StatesHistory : remove the entities from the database, and set the primary key
    /// of the argument items to null when the delete operation is complete
    /// </summary>
    public void DeleteListPhysical(IList<StatesHistory> statesHistorys)
    {
        if (statesHistorys == null)
            throw new ArgumentNullException(nameof(statesHistorys));
        // The null-Id check runs before the empty check. An empty list returns without calling the
        // repository.
        if (statesHistorys.Any(e => e.Id == null))
            throw new ArgumentException("Unable to delete StatesHistory object with primary key = null");
        if (!statesHistorys.Any())
            return;

        Logger.Trace("Attempts to delete a list of " + statesHistorys.Count + " statesHistorys");

        // Records are built straight from the business objects, with no existence check.
        var statesHistoryRecords = _mapper.ReverseMapList(statesHistorys);
        _repository.DeleteList(statesHistoryRecords);

        foreach (var statesHistory in statesHistorys)
            statesHistory.Id = null;
    }

    public StatesHistory GetByTaskId(long taskId)
    {
        // Takes the first row the repository returns for the task, which is not necessarily the
        // current state. GetCurrentStateHistoriesForTasks selects the current one.
        var statesHistoryRecord = _repository.GetFirst(h => h.TaskId == taskId);
        return _mapper.Map(statesHistoryRecord);
    }

    public List<StatesHistory> GetStatesHistoriesForTask(long taskId)
    {
        // Returns every state the task has passed through, in repository order.
        var records = _repository.GetList(h => h.TaskId == taskId);
        return _mapper.MapList(records);
    }

    public Dictionary<long, StatesHistory> GetCurrentStateHistoriesForTasks(List<long> taskIds)
    {
        // A row counts as current while it has neither UpdateTime nor UpdateUserId. Tasks with no
        // current row are absent from the result.
        var records = _repository.GetList(h => taskIds.Contains(h.TaskId) && h.UpdateTime == null && h.UpdateUserId == null);
        // ToDictionary throws on a duplicate key, so each task must have at most one current row.
        // Example: task 4 with one open and one closed row yields { 4: the open row }.
        return _mapper.MapList(records).ToDictionary(tsh => tsh.TaskId.Value);
    }
}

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
/// Service over the task-to-metadata links. Save and delete keep the Id of the business object in
/// step with the database primary key.
/// </summary>
public class MetadataTaskService(
    IMetadataTasksRepository repository,
    MetadataTasksDALToBLLMapper mapper,
    IEntityModelErrorFactory modelAnomalyFactory)
    : IMetadataTaskService
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    private readonly MetadataTasksDALToBLLMapper _mapper = mapper;
    private readonly IMetadataTasksRepository _repository = repository;
    private readonly IEntityModelErrorFactory _modelAnomalyFactory = modelAnomalyFactory;

    public IEnumerable<MetadataTask> GetAll()
    {
        // Every link is mapped on each call. The lookups by task below filter this full list in
        // memory.
        return _mapper.MapList(_repository.GetAll());
    }

    /// <summary>
    /// retrieve a single MetadataTask by its Id
    /// </summary>
    /// <param name="id">the Id to look for</param>
    /// <param name="allowNonExisting">if true, if the Id is null or if there is no matching database entity, this method will not whiner and return null. Else, it will throw an exception</param>
    /// <returns>null only if allowNonExisting = true</returns>
    /// <exception cref="TechnicalException">if allowNonExisting = false and the Id is not found</exception>
    public MetadataTask GetById(long id, bool allowNonExisting = true)
    {
        // The "null Id" case in the summary cannot reach this overload, because the id parameter
        // is a non-nullable long.
        var metadataTasksRecord = _repository.GetById(id);
        if (metadataTasksRecord == null)
            if (allowNonExisting)
                return null;
            else
                throw new TechnicalException(TechnicalExceptionCodesEnum.ObjectNotFound,
                    "The MetadataTask entity with id " + id + " does not exists");

        return _mapper.Map(metadataTasksRecord);
    }

    /// <summary>
    /// CREATE or UPDATE a MetadataTask depending on whether its Id is null or not.
    /// After calling Save, the Id property of the given MetadataTask argument has a not-null value corresponding to the DB primary key of the created/updated database entity
    /// </summary>
    public void Save(MetadataTask metadataTask)
    {
        Logger.Trace("Attempts to save MetadataTask with id " + metadataTask.Id);

        // Validation runs before any mapping, so an invalid object never reaches the repository.
        // The whole anomaly list is materialised so that every error is reported at once.
        var anomalyList = ValidateBeforeSave(metadataTask).ToList();
        if (anomalyList.Any())
            throw new DataValidationException(metadataTask.PrintableIdentifier,
                "The object can't be saved with its current values", anomalyList);

        // The record is kept in a local so that the key the repository writes into it can be read
        // back below.
        var metadataTasksRecord = _mapper.ReverseMap(metadataTask);
        _repository.Save(metadataTasksRecord);

        // update the Id of the BLL object, with the Id of the created database entity.
        // the MetadataTask whose Id was null and who is now processed in the database, retrieves the return value :
        // the id of the record
        metadataTask.Id = metadataTasksRecord.MetadataTaskId;
    }

    /// <summary>
    /// CREATE or UPDATE a list of MetadataTasks depending on whether its Id is null or not.
    /// After calling SaveList, the Id property of the given MetadataTask objects in the argument list, have a not-null value corresponding to
    /// the DB primary key of the created/updated database entities
    /// </summary>
    public void SaveList(IList<MetadataTask> metadataTasks)
    {
        // Every item is validated before anything is written. One invalid item means none of the
        // list is saved.
        foreach (var entity in metadataTasks)
        {
            var anomalyList = ValidateBeforeSave(entity).ToList();
            if (anomalyList.Any())
                throw new DataValidationException(entity.PrintableIdentifier,
                    "The object can't be saved with its current values", anomalyList);
        }

        var metadataTasksRecord = _mapper.ReverseMapList(metadataTasks);
        _repository.SaveList(metadataTasksRecord);

        //restore the Ids of the given MetadataTask objects, with the ids of the created database entities
        // the BLL objects whose Ids were null and who are now processed in the database, retrieve the return values :
        // the ids of the corresponding records
        for (var i = 0; i < metadataTasksRecord.Count; i++)
        {
            if (metadataTasksRecord[i] == null)
                throw new TechnicalException(TechnicalExceptionCodesEnum.ObjectMappingError,
                    "Null object returned from DAL after Save");
            if ((metadataTasksRecord[i].MetadataTaskId == 0))
                throw new TechnicalException(TechnicalExceptionCodesEnum.ObjectMappingError,
                    "Null id or default value id returned from DAL after Save");

            // cross-check Ids match
            if (metadataTasks[i].Id != null && metadataTasks[i].Id != metadataTasksRecord[i].MetadataTaskId)
                throw new TechnicalException(TechnicalExceptionCodesEnum.ObjectMappingError,
                    "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");

            // switch Ids from BLL objects
            metadataTasks[i].Id = metadataTasksRecord[i].MetadataTaskId;
        }
    }

    /// <summary>
    /// check a MetadataTask Object against the mono-object business rules
    /// </summary>
    public IEnumerable<IEntityModelError> ValidateBeforeSave(MetadataTask metadataTask)
    {
        return metadataTask.Validate(_modelAnomalyFactory);
    }

    /// <summary>
    /// DELETE PHYSICAL : remove the entity from the database, and set the primary key of the argument
    /// to null when the delete operation is complete
    /// </summary>
    public void DeletePhysical(MetadataTask metadataTask)
    {
        Logger.Trace("Attempts to delete MetadataTask with id " + metadataTask?.Id);
        // The trace above uses ?. so that it can log before the null check.
        if (metadataTask == null)
            throw new ArgumentNullException(nameof(metadataTask));
        if (metadataTask.Id == null)
            throw new ArgumentException("Unable to delete MetadataTask object with primary key = null");

        // The record is loaded first, so an Id with no row fails as ObjectNotFound instead of
        // being passed to Delete.
        var metadataTasksRecord = _repository.GetById((long)metadataTask.Id);
        if (metadataTasksRecord == null)
            throw new TechnicalException(TechnicalExceptionCodesEnum.ObjectNotFound,
                "The DAL object MetadataTask with Id " + metadataTask.Id + " does not exist");
        _repository.Delete(metadataTasksRecord);

        // Clearing the Id marks the object as no longer persisted. A later Save of it would go
        // down the create path.
        metadataTask.Id = null;
    }

    /// <summary>
    /// DELETE PHYSICAL : remove the entity from the database, and set the primary key of the argument
    /// to null when the delete operation is complete
    /// </summary>
    public void DeletePhysical(long metadataTaskId)
    {
        // Wraps the key in a bare object so the same not-found check and Id reset apply.
        var metadataTask = new MetadataTask { Id = metadataTaskId };
        DeletePhysical(metadataTask);
    }

    /// <summary>
    /// DELETE PHYSICAL A LIST OF MetadataTask : remove the entities from the database, and set the primary key
    /// of the argument items to null when the delete operation is complete
    /// </summary>
    public void DeleteListPhysical(IList<MetadataTask> metadataTasks)
    {
        if (metadataTasks == null)
            throw new ArgumentNullException(nameof(metadataTasks));
        // This check runs before the empty check. An empty list passes both checks and returns
        // without touching the repository.
        if (metadataTasks.Any(e => e.Id == null))
            throw new ArgumentException("Unable to delete MetadataTask object with primary key = null");
        if (!metadataTasks.Any())
            return;

        Logger.Trace("Attempts to delete a list of " + metadataTasks.Count + " metadataTasks");

        // Records are built straight from the business objects, with no existence check. This
        // differs from the single-item delete.
        var metadataTasksRecords = _mapper.ReverseMapList(metadataTasks);
        _repository.DeleteList(metadataTasksRecords);

        foreach (var metadataTask in metadataTasks)
            metadataTask.Id = null;
    }

    public Dictionary<long, List<long>> GetMetadataIdsForTasks(IEnumerable<long> allUserTaskIds)
    {
        // Example: links (task 5, metadata 1), (5, 2), (7, 3) with ids [5, 9] give { 5: [1, 2] }.
        // A task with no link gets no key. Links with a null TaskId are skipped before the casts.
        return GetAll()
                .Where(mt => mt.TaskId != null && allUserTaskIds.Contains((long)mt.TaskId))
                .GroupBy(x => (long) x.TaskId)
                .ToDictionary(
                    x => x.Key!,
                    x => x.Select(t => (long)t.MetadataId!).ToList()
                );
    }

    public MetadataTask? GetMetadataTaskForTask(long taskId)
    {
        // Returns the first match in repository order, or null when the task has no link.
        return GetAll().FirstOrDefault(mt => mt.TaskId != null && mt.TaskId == taskId);
    }

    public List<MetadataTask> GetAllMetadataTasksForTasks(IEnumerable<long> taskIds)
    {
        return GetAll().Where(mt => mt.TaskId != null && taskIds.Contains((long)mt.TaskId)).ToList();
    }

    public MetadataTask GetByTaskId(long taskId)
    {
        // Same lookup as GetMetadataTaskForTask, but without the explicit null guard. A null
        // TaskId never equals a long, so both return the same result.
        return GetAll().FirstOrDefault(t => t.TaskId == taskId);
    }
}

/*
 * Reads and writes Deletion entities straight through the repository, with no caching, mapping
 * records to entities and back. Batch lookups split the id list into chunks no larger than the
 * criteria limit and query at most two chunks at once, merging the results into a shared list
 * under a lock. Saves copy the repository-assigned key back onto each entity, and deletes clear
 * the entity's id afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CalreVik.BLL.Core.Entities.RecycleBin;
using CalreVik.BLL.Core.Mapping.DALToBLL.RecycleBin;
using CalreVik.BLL.Core.Services.Abstractions.RecycleBin;
using CalreVik.Contracts.Constants;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Helpers;
using NLog;

namespace CalreVik.BLL.Core.Services.RecycleBin;

public class DeletionService(IDeletionsRecordRepository repository, DeletionsRecordDALToBLLMapper mapper)
    : IDeletionService
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    public IEnumerable<Deletion> GetAll()
    {
        var records = repository.GetAll();
        return mapper.MapList(records);
    }

    public Deletion? GetById(long id, bool allowNonExisting = false, bool forceReload = false)
    {
        // Every call reads the repository. A missing row returns null only when allowNonExisting
        // is set; otherwise it throws with the id as text.
        var record = repository.GetById(id);
        if (record != null)
        {
            return mapper.Map(record);
        }

        if (allowNonExisting)
        {
            return null;
        }

        throw new MissingElementException(id.ToString(), typeof(Deletion), "Unable to retrieve requested object from the database ");
    }
    
    public List<Deletion> GetByIds(List<long> deletionIds)
    {
        List<DAL.Model.DeletionsRecord> results = [];
        // Chunking keeps each Contains query within SettingConsts.MaximumElementsForCriteria ids,
        // and at most two chunks are queried at the same time.
        Parallel.ForEach(deletionIds.SplitList(SettingConsts.MaximumElementsForCriteria), new ParallelOptions()
        {
            MaxDegreeOfParallelism = 2
        }, ids =>
        {
            var found = repository.GetList(e => ids.Contains(e.DeletionId), null);
            // List<T> is not thread-safe, so chunk results are appended under a lock. The merged
            // order follows which chunk finishes first, not the order of the input ids.
            lock (results)
            {
                results.AddRange(found);
            }
        });
        return mapper.MapList(results);
    }

    public List<Deletion> GetByScheduleExecutionIds(List<long> scheduleExecutionIds)
    {
        List<DAL.Model.DeletionsRecord> results = [];
        Parallel.ForEach(scheduleExecutionIds.SplitList(SettingConsts.MaximumElementsForCriteria), new ParallelOptions()
        {
            MaxDegreeOfParallelism = 2
        }, ids =>
        {
            // Rows without a schedule execution id are filtered out before the Contains test,
            // since reading Value on a null would throw.
            var found = repository.GetList(e => e.ScheduleExecutionId != null && ids.Contains(e.ScheduleExecutionId.Value), null);
            lock (results)
            {
                results.AddRange(found);
            }
        });
        return mapper.MapList(results);
    }

    public void Save(Deletion deletion)
    {
        Logger.Trace("Attempts to save Deletion with id " + deletion.Id);

        var record = mapper.ReverseMap(deletion);
        repository.Save(record);

        // The key set on the record by the repository save is copied back, which gives a new
        // Deletion its id.
        deletion.Id = record.DeletionId;
    }

    public void SaveList(IList<Deletion> deletions)
    {
        // No validation runs here. Entities are mapped and saved as one batch, then paired with
        // the records by position, which relies on the mapper keeping list order and count.
        var records = mapper.ReverseMapList(deletions);
        repository.SaveList(records);
            
        for (var i = 0; i < records.Count; i++)
        {
            var deletion = deletions[i];
            var record = records[i];

            if (record == null)
            {
                throw new TechnicalException(
                    TechnicalExceptionCodesEnum.TECHNICAL_ERROR,
                    "Null object returned from DAL after Save");
            }

            if (record.DeleteTypeId == 0)
            {
                throw new TechnicalException(
                    TechnicalExceptionCodesEnum.TECHNICAL_ERROR,
                    "Null id or default value id returned from DAL after Save");
            }

            // An entity that already had an id must get the same key back, while a new one with a
            // null id takes the assigned key.
            if (deletion.Id.HasValue && (deletion.Id != record.DeletionId))
            {
                throw new TechnicalException(
                    TechnicalExceptionCodesEnum.TECHNICAL_ERROR,
                    "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
            }

            deletion.Id = record.DeletionId;
        }
    }

    public void DeleteListPhysical(List<Deletion> deletions)
    {
        if (deletions == null)
        {
            throw new ArgumentNullException(nameof(deletions));
        }

        if (deletions.Any(e => !e.Id.HasValue))
        {
            throw new ArgumentException("Unable to delete Deletion instance object with primary key = null");
        }

        // The null-id check above runs first, so an empty list returns only after passing it,
        // without logging or a repository call.
        if (!deletions.Any())
        {
            return;
        }

        Logger.Trace("Attempts to delete a list of " + deletions.Count + " Deletion instances");

        // The whole list goes to the repository in one call, and ids are cleared only after that
        // call returns.
        var records = mapper.ReverseMapList(deletions);
        repository.DeleteList(records);

        foreach (var actionButton in deletions)
        {
            actionButton.Id = null;
        }
    }

    public void DeletePhysical(Deletion deletion)
    {
        Logger.Trace("Attempts to delete deletion with id " + deletion.Id);

        if (deletion == null)
        {
            throw new ArgumentNullException(nameof(deletion));
        }
        else if (!deletion.Id.HasValue)
        {
            throw new ArgumentException("Unable to delete Deletion object with primary key = null");
        }

        // Unlike the data type delete, the entity is reverse-mapped directly, with no lookup to
        // confirm the row exists.
        var record = mapper.ReverseMap(deletion);

        repository.Delete(record);
        deletion.Id = null;
    }
}

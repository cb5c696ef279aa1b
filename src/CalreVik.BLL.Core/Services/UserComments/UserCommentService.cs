/*
 * Business-layer service for user comments attached to metadata records. Reads go through the
 * repository, and the mapper turns each record into a UserComment. Writes map the other way before
 * the repository saves or deletes. Each save path first validates every comment not flagged for
 * deletion and throws a DataValidationException at the first comment with errors, before anything
 * is stored. Save, SaveList and the delete methods then update each comment's Id in place.
 * BulkSaveList splits records into batches sized from application settings and commits each batch
 * in its own unit of work taken from the container.
 */
using Autofac;
using CalreVik.Contracts.Constants;
using LinqKit;
using CalreVik.BLL.Core.Entities.UserComments;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.DAL.Criteria;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.DAL.EF6.UnitOfWork;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.Framework.Helpers;
using NLog;
using MoreLinq;

namespace CalreVik.BLL.Core.Services.UserComments;

public class UserCommentService : IUserCommentService
{
    #region Fields
    private readonly MetadataCommentRecordDALToBLLMapper _mapper;
    private readonly IMetadataCommentsRecordRepository _repository;
    private readonly IEntityModelErrorFactory _modelAnomalyFactory;
    private readonly IApplicationSettingHelperService _applicationSettingHelperService;

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    #endregion

    #region Constructor

    public UserCommentService(IMetadataCommentsRecordRepository repository,
        MetadataCommentRecordDALToBLLMapper mapper, IEntityModelErrorFactory modelAnomalyFactory,
        IApplicationSettingHelperService applicationSettingHelperService)
    {
        _repository = repository;
        _mapper = mapper;
        _modelAnomalyFactory = modelAnomalyFactory;
        _applicationSettingHelperService = applicationSettingHelperService;
    }
    #endregion

    #region Read methods
    public IEnumerable<UserComment> GetAll()
    {
        return _mapper.MapList(_repository.GetAllNonDeleted());
    }

    /// <summary>
    /// A missing record gives null when allowNonExisting is true, the default. When it is false, a
    /// missing record throws a TechnicalException with DataNotExists.
    /// </summary>
    public UserComment? GetById(long id, bool allowNonExisting = true)
    {
        MetadataCommentsRecord? commentRecord = _repository.GetById(id);
        if (commentRecord == null)
        {
            if (!allowNonExisting)
                throw new TechnicalException(TechnicalExceptionCodesEnum.DataNotExists, $"The UserComments entity with id {id} does not exists");

            return null;
        }
        return _mapper.Map(commentRecord);
    }

    public List<UserComment> GetByMetadataIds(List<long> metadataIds, bool excludeDeleted = true)
    {
        var commentRecords = new List<MetadataCommentsRecord>();
        // Ids are split into chunks no larger than SettingConsts.MaximumElementsForCriteria, so
        // each Contains filter stays bounded. Each chunk runs its own query, and the results are
        // added together into one list.
        foreach (List<long> ids in metadataIds.SplitList(SettingConsts.MaximumElementsForCriteria))
        {
            // Records with a null MetadataId never match. With excludeDeleted, a record counts
            // only when both DeleteUserId and DeleteTime are null, so setting either one drops it.
            commentRecords.AddRange(_repository.GetList(e => e.MetadataId != null && ids.Contains(e.MetadataId.Value) && (!excludeDeleted || (e.DeleteUserId == null && e.DeleteTime == null)), null));
        }
        return _mapper.MapList(commentRecords);
    }

    public List<UserComment> GetForMetadataAndDeletionId(long metadataId, long deletionId)
    {
        // This query has no deletion filter, so records with DeleteUserId or DeleteTime set are
        // returned too.
        var commentRecords = _repository.GetList(uc => uc.MetadataId == metadataId && uc.DeletionId == deletionId, null);
        return _mapper.MapList(commentRecords);
    }
    #endregion

    #region Save methods

    /// <summary>
    /// When DeleteAtNextSave is set, validation is skipped but the mapped record still goes through
    /// _repository.Save.
    /// </summary>
    public void Save(UserComment userComment)
    {
        if (!userComment.DeleteAtNextSave)
        {
            Logger.Trace($"Attempts to save UserComments with id {userComment.Id}");

            var validationErrors = ValidateBeforeSave(userComment).ToList();
            if (validationErrors.Any())
                throw new DataValidationException(userComment.PrintableIdentifier, "The object can't be saved with its current values", validationErrors);
        }
        else
            Logger.Trace($"Attempts to logical delete UserComments with id {userComment.Id}");

        // The Id read back afterwards is MetadataCommentId from this record instance, so it relies
        // on the repository writing the stored key into it.
        var commentRecord = _mapper.ReverseMap(userComment);
        _repository.Save(commentRecord);
        // After a flagged save, Id is cleared and the flag reset, so the object reads as unsaved
        // and a second Save would not repeat the deletion path.
        if (userComment.DeleteAtNextSave)
        {
            userComment.Id = null;
            userComment.DeleteAtNextSave = false;
        }
        else
            userComment.Id = commentRecord.MetadataCommentId;
    }

    /// <summary>
    /// Every non-flagged comment is validated before any record is mapped or saved, so one invalid
    /// item stops the whole list from being written.
    /// </summary>
    public void SaveList(IList<UserComment> userComments)
    {
        foreach (var comment in userComments.Where(u => !u.DeleteAtNextSave))
        {
            var validationErrors = ValidateBeforeSave(comment).ToList();
            if (validationErrors.Any())
                throw new DataValidationException(comment.PrintableIdentifier, "The object can't be saved with its current values", validationErrors);
        }

        var commentRecords = _mapper.ReverseMapList(userComments);
        _repository.SaveList(commentRecords);

        // Records are paired with comments by index, which relies on ReverseMapList keeping the
        // input's order and count.
        for (var i = 0; i < commentRecords.Count; i++)
        {
            if (commentRecords[i] == null)
                throw new TechnicalException(TechnicalExceptionCodesEnum.DataNotSaved, "Null object returned from DAL after Save");
            // A MetadataCommentId equal to default, zero for a long, means no key was assigned.
            if (commentRecords[i].MetadataCommentId == default)
                throw new TechnicalException(TechnicalExceptionCodesEnum.DataNotSaved, "Null id or default value id returned from DAL after Save");

            // A comment that already has an Id must get the same key back. A comment with a null
            // Id takes the new key.
            if (userComments[i].Id.HasValue && userComments[i].Id != commentRecords[i].MetadataCommentId)
                throw new TechnicalException(TechnicalExceptionCodesEnum.DataNotSaved, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
            userComments[i].Id = commentRecords[i].MetadataCommentId;
        }
    }


    /// <summary>
    /// Callers materialise the result with ToList, so the errors are computed once and then used
    /// for both the Any check and the exception.
    /// </summary>
    public IEnumerable<IEntityModelError> ValidateBeforeSave(UserComment userComment) => userComment.Validate(_modelAnomalyFactory);
    #endregion

    #region Delete methods
    public void DeletePhysical(UserComment userComment)
    {
        // The null-conditional access lets the trace run before the null check below without
        // throwing.
        Logger.Trace($"Attempts to delete UserComments with id {userComment?.Id}");

        if (userComment == null)
            throw new ArgumentNullException(nameof(userComment));
        if (!userComment.Id.HasValue)
            throw new ArgumentException("Unable to delete UserComments object with primary key = null");

        // The record is reloaded by Id instead of being reverse-mapped. If the row no longer
        // exists, the call fails with DataNotExists.
        var commentRecord = _repository.GetById(userComment.Id.Value);
        if (commentRecord == null)
            throw new TechnicalException(TechnicalExceptionCodesEnum.DataNotExists, $"The DAL object UserComments with {nameof(userComment.Id)} {userComment.Id} does not exist");

        _repository.Delete(commentRecord);
        userComment.Id = null;
    }

    /// <summary>
    /// Checks run in this order: a null list, then any item without an Id, then an empty list,
    /// which returns without logging or touching the repository. Records here are reverse-mapped
    /// rather than reloaded, so their existence is not checked before DeleteList.
    /// </summary>
    public void DeleteListPhysical(IList<UserComment> userComments)
    {
        if (userComments == null)
            throw new ArgumentNullException(nameof(userComments));
        if (userComments.Any(e => !e.Id.HasValue))
            throw new ArgumentException("Unable to delete UserComments object with primary key = null");
        if (!userComments.Any())
            return;

        Logger.Trace($"Attempts to delete a list of {userComments.Count} userComments");

        var commentRecords = _mapper.ReverseMapList(userComments);
        _repository.DeleteList(commentRecords);
        foreach (var comment in userComments)
            comment.Id = null;

    }
    #endregion

    #region Other methods

    /// <summary>
    /// Filtering is left to MetadataCommentsCriteria in the repository's GetByCriteria.
    /// paginationCriteria may be null.
    /// </summary>
    public IEnumerable<UserComment> GetForMetadataOrAssociation(long? metadataId, long? associationId,
        DateTime? minimalCreationDate, DateTime? maximalCreationTime, bool onlyTopLevel,
        PaginationCriteria? paginationCriteria)
    {
        var comments = _repository.GetByCriteria(new MetadataCommentsCriteria(metadataId, associationId, onlyTopLevel,
            minimalCreationDate, maximalCreationTime, true), paginationCriteria);

        return _mapper.MapList(comments);
    }

    public IEnumerable<UserComment> GetAnswers(long parentId, PaginationCriteria? paginationCriteria)
    {
        // This uses the three-argument criteria overload, with parentId in the first position.
        var comments = _repository.GetByCriteria(new MetadataCommentsCriteria(parentId, null, true), paginationCriteria);

        return _mapper.MapList(comments);
    }

    public IEnumerable<UserComment> SearchComment(long? metadataId, long? associationId, DateTime? minimalCreationDate,
        DateTime? maximalCreationTime, bool onlyTopLevel, string? content, long? userCreated,
        PaginationCriteria? paginationCriteria)
    {
        // Same criteria as GetForMetadataOrAssociation, plus content and creator filters passed as
        // named arguments.
        var metadataCommentsCriteria = new MetadataCommentsCriteria(metadataId, associationId, onlyTopLevel,
            minimalCreationDate, maximalCreationTime, true, content: content, userCreated: userCreated);

        var comments = _repository.GetByCriteria(metadataCommentsCriteria, paginationCriteria);

        return _mapper.MapList(comments);
    }

    public int CountAnswers(long parentId) => _repository.CountAnswers(parentId, true);
    #endregion

    /// <summary>
    /// Unlike SaveList, this method does not write the stored Ids back onto the comments.
    /// </summary>
    public void BulkSaveList(IList<UserComment> userComments)
    {
        int batchsize = _applicationSettingHelperService.GetDefaultBatchSizeForBulkSave();

        foreach (var comment in userComments.Where(u => !u.DeleteAtNextSave).ToList())
        {
            var validationErrors = ValidateBeforeSave(comment).ToList();
            if (validationErrors.Any())
                throw new DataValidationException(comment.PrintableIdentifier, "The object can't be saved with its current values", validationErrors);
        }

        var commentRecords = _mapper.ReverseMapList(userComments);
        // MoreLinq's Batch yields consecutive groups of at most batchsize. For example, 250
        // records with a size of 100 give groups of 100, 100 and 50. Each group commits on its
        // own, so if a later batch fails, the earlier batches stay committed.
        foreach (var commentBatch in commentRecords.Batch(batchsize))
        {
            // A new unit of work is resolved for each batch and disposed when its using block
            // ends, after Commit.
            using (var uow = DependencyLocator.Container.Resolve<IUnitOfWork<CalreVik7Entities>>())
            {
                uow.Repository<MetadataCommentsRecord>().SaveList(commentBatch);
                uow.Commit();
            }
        }
    }

}

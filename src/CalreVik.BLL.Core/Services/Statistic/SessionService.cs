/*
 * Reads, saves and physically deletes statistic sessions, converting between repository
 * SessionsRecord rows and business Session objects through the injected mapper. Read methods query
 * the repository and map the rows it returns. Save paths validate each Session first and throw
 * DataValidationException before any repository call. After a save, they copy the repository's
 * SessionId back into the Session. Delete paths require every Session to have an Id and set Id to
 * null once the repository delete returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using CalreVik.BLL.Core.Entities.Statistic;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Contracts.Constants;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.BLL.Core.Mapping.DALToBLL.Statistic;
using CalreVik.BLL.Core.Services.Abstractions.Statistic;
using CalreVik.Framework.Criteria;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;

namespace CalreVik.BLL.Core.Services.Statistic;

public class SessionService : ISessionService
{
    private readonly IEntityModelErrorFactory _modelAnomalyFactory;
    private readonly SessionRecordDALToBLLMapper _mapper;
    private readonly ISessionsRecordRepository _repository;

    #region Public methods&properties

    public SessionService(IEntityModelErrorFactory entityModelErrorFactory, ISessionsRecordRepository repository, SessionRecordDALToBLLMapper mapper)
    {
        _repository = repository;
        _mapper = mapper;
        _modelAnomalyFactory = entityModelErrorFactory;
    }

    public IEnumerable<Session> GetAll()
    {
        var sessionsRecord = _repository.GetAll();

        return _mapper.MapList(sessionsRecord);
    }

    /// <summary>
    /// Returns the mapped session when the repository finds the id. When it does not, the method
    /// returns null only if allowNonExisting is true and otherwise throws MissingElementException
    /// carrying the id.
    /// </summary>
    public Session GetById(long id, bool allowNonExisting = false, bool forceReload = false)
    {
        var ObjSession = _repository.GetById(id);
        if (ObjSession != null)
        {
            return _mapper.Map(ObjSession);
        }

        if (allowNonExisting)
        {
            return null;
        }

        throw new MissingElementException(id.ToString(), typeof(Session), "Unable to retrieve requested object from the database ");
    }

    /// <summary>
    /// Splits the ids into chunks of at most SettingConsts.MaximumElementsForCriteria and runs one
    /// repository query per chunk, appending the results in chunk order. For example, with a limit
    /// of 1000, 2500 ids become three queries of 1000, 1000 and 500. An empty input list gives an
    /// empty result.
    /// </summary>
    public List<Session> GetByIdsFromDataBase(List<long> sessionIds)
    {
        var resultObj = new List<SessionsRecord>();
        foreach (var ids in sessionIds.SplitList(SettingConsts.MaximumElementsForCriteria))
            resultObj.AddRange(_repository.GetList(e => ids.Contains(e.SessionId)));
        return _mapper.MapList(resultObj);
    }

    /// <summary>
    /// A null repository result is passed back to the caller as null rather than as an empty list.
    /// </summary>
    public List<Session> GetByUserId(long userId)
    {
        var resultObj = _repository.GetList(ia => ia.UserId == userId);
        if (resultObj == null)
        {
            return null;
        }

        return _mapper.MapList(resultObj);
    }

    /// <summary>
    /// The filter and the DateTime ordering key go straight to the repository, and a null
    /// repository result is returned as null.
    /// </summary>
    public List<Session> GetListOrdered(Expression<Func<SessionsRecord, bool>> @where, Expression<Func<SessionsRecord, DateTime>> orderBy, bool ascending)
    {
        var resultObj = _repository.GetListOrdered(@where, null, orderBy, ascending);
        if (resultObj == null)
        {
            return null;
        }

        return _mapper.MapList(resultObj);
    }

    public IEnumerable<IEntityModelError> ValidateBeforeSave(Session session)
    {
        return session.Validate(_modelAnomalyFactory);
    }

    /// <summary>
    /// Validation runs before mapping, so an invalid session never reaches the repository. The id
    /// is copied back only after the repository save has set SessionId on the mapped row.
    /// </summary>
    public void Save(Session session)
    {
        Logger.Trace("Attempts to save Session with id " + session.Id);

        // checks for errors
        var errorList = ValidateBeforeSave(session).ToList();

        // if any error has been detected, the save is exited
        if (errorList.Any())
        {
            throw new DataValidationException(session.PrintableIdentifier, "The object can't be saved with its current values", errorList);
        }

        // save action
        var dal = _mapper.ReverseMap(session);
        _repository.Save(dal);

        // reassign the new id to the object
        session.Id = dal.SessionId;
    }

    /// <summary>
    /// Every session is validated before anything is mapped or saved, so a single invalid item
    /// stops the whole batch with nothing written.
    /// </summary>
    public void SaveList(IList<Session> sessions)
    {
        foreach (Session session in sessions)
        {
            // checks for errors
            var errorList = ValidateBeforeSave(session).ToList();

            // if any error has been detected, the save is exited
            if (errorList.Any())
            {
                throw new DataValidationException(session.PrintableIdentifier, "The object can't be saved with its current values", errorList);
            }
        }

        List<SessionsRecord> dalList = _mapper.ReverseMapList(sessions);
        _repository.SaveList(dalList);

        // The loop pairs saved rows with sessions by index, so it relies on ReverseMapList
        // returning rows in the same order as the input. Each row must be non-null and carry a
        // non-zero SessionId.
        for (int i = 0; i < dalList.Count; ++i)
        {
            Session session = sessions[i];
            SessionsRecord daoResult = dalList[i];

            if (daoResult == null)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.DATABASE_OPERATION_FAILED, "Null object returned from DAL after Save");
            }

            if (daoResult.SessionId == 0)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.DATABASE_OPERATION_FAILED, "Null id or default value id returned from DAL after Save");
            }

            // A session that already had an Id must get back that same Id. Sessions with a null Id
            // simply take the newly assigned one.
            if (session.Id != null && session.Id != daoResult.SessionId)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.DATABASE_OPERATION_FAILED, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
            }

            // reassign the new id to the object
            session.Id = daoResult.SessionId;
        }
    }

    /// <summary>
    /// The checks run in this order: a null list throws, then any item with a null Id throws, and
    /// only then does an empty list return without touching the repository.
    /// </summary>
    public void DeleteListPhysical(List<Session> sessions)
    {
        if (sessions == null)
        {
            throw new ArgumentNullException("sessions");
        }

        if (sessions.Any(e => e.Id == null))
        {
            throw new ArgumentException("Unable to delete Impact analysis instance object with primary key = null");
        }

        if (sessions.Any() == false)
        {
            return;
        }

        Logger.Trace("Attempts to delete a list of " + sessions.Count + " impact analysis instances");

        // mapping
        var dal = _mapper.ReverseMapList(sessions);
        _repository.DeleteList(dal);
        // Ids are cleared only after DeleteList returns, so if the repository call throws, the
        // sessions keep their ids.
        foreach (var session in sessions)
        {
            session.Id = null;
        }
    }

    public void DeletePhysical(Session session)
    {
        // The null-conditional lets this trace run before the null check, logging an empty id for
        // a null session.
        Logger.Trace("Attempts to delete session with id " + session?.Id);

        if (session == null)
        {
            throw new ArgumentNullException(nameof(session));
        }

        if (session.Id == null)
        {
            throw new ArgumentException("Unable to delete impactAnalysisInstance object with primary key = null");
        }

        // mapping
        var dal = _mapper.ReverseMap(session);
        _repository.Delete(dal);
        session.Id = null;
    }

    #endregion

    #region Private methods&properties

    /// <summary>
    /// A static logger, so every SessionService instance shares it.
    /// </summary>
    private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

    #endregion
}

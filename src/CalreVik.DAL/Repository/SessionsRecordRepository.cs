/*
 * Repository for session records, looked up by key or by user.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository;

/// <summary>
/// SessionsRecord EF repository.
/// </summary>
public class SessionsRecordRepository(CalreVikContextProvider contextProvider)
    : CreateUpdateRepositoryBase<CalreVik7Entities, SessionsRecord>(contextProvider),
        ISessionsRecordRepository
{
    public SessionsRecord GetById(long id) => GetFirst(e => e.SessionId == id);

    /// <summary>
    /// Returns every session whose UserId matches, as a list.
    /// </summary>
    public List<SessionsRecord> GetByUserId(long userId) => GetList(e => e.UserId == userId);
}

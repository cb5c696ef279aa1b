/*
 * Repository for action tracking records on the shared create-update base, adding lookups by key,
 * by session and by metadata.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository;

/// <summary>
/// ActionTrackingRecord EF repository.
/// </summary>
public class ActionTrackingRecordRepository(CalreVikContextProvider contextProvider)
    : CreateUpdateRepositoryBase<CalreVik7Entities, ActionTrackingRecord>(contextProvider),
        IActionTrackingRecordRepository
{
    public ActionTrackingRecord GetById(long id) => GetFirst(e => e.ActionTrackingId == id);

    /// <summary>
    /// Returns all records of the session as a list, whereas GetById takes only the first match.
    /// </summary>
    public List<ActionTrackingRecord> GetBySessionId(long sessionId) => GetList(e => e.SessionId == sessionId);

    public List<ActionTrackingRecord> GetByMetadataId(long metadataId) => GetList(e => e.MetadataId == metadataId);
}

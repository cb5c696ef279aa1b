/*
 * Repository contract for action tracking records: the shared read and create/update operations, a
 * lookup by id, and list queries by session id and by metadata id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
using System.Collections.Generic;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IActionTrackingRecordRepository : IReadDataRepository<ActionTrackingRecord>, ICreateUpdateDataRepository<ActionTrackingRecord>
{
    ActionTrackingRecord GetById(long id);

    List<ActionTrackingRecord> GetBySessionId(long sessionId);

    List<ActionTrackingRecord> GetByMetadataId(long metadataId);
}

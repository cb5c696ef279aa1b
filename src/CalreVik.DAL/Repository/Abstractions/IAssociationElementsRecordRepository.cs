/*
 * Repository contract for association element records: shared read and create/update operations,
 * lookup by id, and batch queries that take lists of ids.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
using System.Collections.Generic;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IAssociationElementsRecordRepository : IReadDataRepository<AssociationElementsRecord>, ICreateUpdateDataRepository<AssociationElementsRecord>
{
    AssociationElementsRecord GetById(long id);

    List<AssociationElementsRecord> GetByMetadataIds(List<long> ids);

    /// <summary>
    /// Takes two separate id lists, one of metadata ids and one of link termination ids, and
    /// returns the matching elements as a list.
    /// </summary>
    List<AssociationElementsRecord> GetByMetadataIdsAndLinkTerminationIds(List<long> metadataIds, List<long> linkTerminationIds);
}

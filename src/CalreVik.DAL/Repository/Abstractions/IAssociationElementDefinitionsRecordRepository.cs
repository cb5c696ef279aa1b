/*
 * Repository contract for association element definition records: shared read and create/update
 * operations, lookup by id, and a query combining metadata type and link termination.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
using System.Collections.Generic;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IAssociationElementDefinitionsRecordRepository : IReadDataRepository<AssociationElementDefinitionsRecord>, ICreateUpdateDataRepository<AssociationElementDefinitionsRecord>
{
    AssociationElementDefinitionsRecord GetById(long id);

    /// <summary>
    /// Both ids are required; the result is an enumerable rather than a single record.
    /// </summary>
    IEnumerable<AssociationElementDefinitionsRecord> GetForMetadataAndTermination(long metadataTypeId, long linkTerminationId);
}

/*
 * Repository for AssociationElementDefinitionsRecord rows in the CalreVik7Entities context, with
 * lookups by id or by metadata type and link termination together.
 */
using System.Collections.Generic;

using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    public class AssociationElementDefinitionsRecordRepository
        : CreateUpdateRepositoryBase<CalreVik7Entities,AssociationElementDefinitionsRecord>
        , IAssociationElementDefinitionsRecordRepository
    {
        public AssociationElementDefinitionsRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
            { }

        public AssociationElementDefinitionsRecord GetById(long id)
            => base.GetFirst(e => e.AssociationElementDefinitionId == id);
        /// <summary>
        /// A row is returned only when both its MetadataTypeId and its AssociationLinkTerminationId
        /// equal the given values.
        /// </summary>
        public IEnumerable<AssociationElementDefinitionsRecord> GetForMetadataAndTermination(long metadataTypeId, long linkTerminationId)
            => base.GetList(aed => aed.MetadataTypeId == metadataTypeId && aed.AssociationLinkTerminationId == linkTerminationId);
    }
}

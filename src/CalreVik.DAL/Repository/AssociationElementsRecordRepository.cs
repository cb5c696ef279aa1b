/*
 * Repository for AssociationElementsRecord rows in the CalreVik7Entities context. It looks rows up
 * by id, or lists them by sets of metadata ids and link termination ids, and it adds the Metadata
 * navigation to the base include list.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    public class AssociationElementsRecordRepository
        : CreateUpdateRepositoryBase<CalreVik7Entities,AssociationElementsRecord>
        , IAssociationElementsRecordRepository
    {
        public AssociationElementsRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
            { }

        public AssociationElementsRecord GetById(long id)
            => base.GetFirst(e => e.AssociationElementId == id);
        /// <summary>
        /// ids.Contains in the predicate matches any MetadataId in the list, so an empty list
        /// matches no rows.
        /// </summary>
        public List<AssociationElementsRecord> GetByMetadataIds(List<long> ids)
            => base.GetList(e => ids.Contains(e.MetadataId));
        /// <summary>
        /// The filter reaches the termination id through the AssociationElementDefinitions
        /// navigation. A row passes only if its MetadataId is in metadataIds and its definition's
        /// AssociationLinkTerminationId is in linkTerminationIds.
        /// </summary>
        public List<AssociationElementsRecord> GetByMetadataIdsAndLinkTerminationIds(List<long> metadataIds, List<long> linkTerminationIds)
            => base.GetList(e => metadataIds.Contains(e.MetadataId) && linkTerminationIds.Contains(e.AssociationElementDefinitions.AssociationLinkTerminationId));

        #region Override explicitly typed versions
        /// <summary>
        /// Supplies the Metadata navigation name to the base class's include list.
        /// </summary>
        protected override List<string> IncludesList()
            => new List<string> { "Metadata" };
        #endregion
    }
}

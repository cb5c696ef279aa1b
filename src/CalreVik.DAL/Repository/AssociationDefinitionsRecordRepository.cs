/*
 * Repository for AssociationDefinitionsRecord rows in the CalreVik7Entities context. It can list
 * the non-deleted rows, and it names a related navigation for the base class's include list.
 */
using System.Collections.Generic;

using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    public class AssociationDefinitionsRecordRepository
        : CreateUpdateRepositoryBase<CalreVik7Entities,AssociationDefinitionsRecord>
        , IAssociationDefinitionsRecordRepository
    {
        public AssociationDefinitionsRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
            { }

        public AssociationDefinitionsRecord GetById(long id)
            => base.GetFirst(e => e.AssociationDefinitionId == id);
        /// <summary>
        /// Delegates to the base class's generic GetAllNonDeleted for this record type.
        /// </summary>
        public IList<AssociationDefinitionsRecord> GetAllNonDeleted()
            => base.GetAllNonDeleted<AssociationDefinitionsRecord>();

        #region Override explicitly typed versions
        /// <summary>
        /// Supplies the AssociationElementDefinitions navigation name to the base class's include
        /// list.
        /// </summary>
        protected override List<string> IncludesList()
            => new List<string> { "AssociationElementDefinitions" };
        #endregion
    }
}

/*
 * Repository for AssociationLinkTerminationsRecord rows in the CalreVik7Entities context, with
 * lookups by id or by internal name.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    public class AssociationLinkTerminationsRecordRepository
        : CreateUpdateRepositoryBase<CalreVik7Entities,AssociationLinkTerminationsRecord>
        , IAssociationLinkTerminationsRecordRepository
    {
        public AssociationLinkTerminationsRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
            { }

        public AssociationLinkTerminationsRecord GetById(long id)
            => base.GetFirst(e => e.AssociationLinkTerminationId == id);
        /// <summary>
        /// Matches InternalName by exact equality and returns the first hit.
        /// </summary>
        public AssociationLinkTerminationsRecord GetByName(string name)
            => base.GetFirst(e => e.InternalName == name);
    }
}

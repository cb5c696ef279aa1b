/*
 * Looks up association link type records through the shared create/update repository base, which
 * handles the context. Each lookup hands the base GetFirst a single equality predicate.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    public class AssociationLinkTypesRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, AssociationLinkTypesRecord>, IAssociationLinkTypesRecordRepository
    {
        public AssociationLinkTypesRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider) { }

        public AssociationLinkTypesRecord GetById(long id)
        {
            return GetFirst(e => e.AssociationLinkTypeId == id);
        }

        /// <summary>
        /// Uses exact equality on InternalName, so the argument must equal the stored value.
        /// </summary>
        public AssociationLinkTypesRecord GetByName(string name)
        {
            return GetFirst(e => e.InternalName == name);
        }
    }
}

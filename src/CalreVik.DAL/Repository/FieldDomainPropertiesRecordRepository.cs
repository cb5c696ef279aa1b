/*
 * Fetches a field domain property record by its FieldDomainPropertyId key, passing that single
 * equality predicate to the base GetFirst supplied by the generic create/update repository.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    public class FieldDomainPropertiesRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, FieldDomainPropertiesRecord>, IFieldDomainPropertiesRecordRepository
    {
        public FieldDomainPropertiesRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider) { }

        public FieldDomainPropertiesRecord GetById(long id)
        {
            return GetFirst(e => e.FieldDomainPropertyId == id);
        }
    }
}

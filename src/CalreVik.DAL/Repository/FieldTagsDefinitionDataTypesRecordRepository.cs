/*
 * Fetches a FieldTagsDefinitionDataTypesRecord by its FieldTagsDefinitionDataTypesId key through a
 * single-predicate GetFirst call. Other reads and writes come from the generic create/update base.
 */
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    public class FieldTagsDefinitionDataTypesRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, FieldTagsDefinitionDataTypesRecord>, IFieldTagsDefinitionDataTypesRecordRepository
    {
        public FieldTagsDefinitionDataTypesRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider) { }

        public FieldTagsDefinitionDataTypesRecord GetById(long id)
        {
            return GetFirst(e => e.FieldTagsDefinitionDataTypesId == id);
        }
    }
}

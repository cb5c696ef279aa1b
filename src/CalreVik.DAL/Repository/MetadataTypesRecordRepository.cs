/*
 * Looks up metadata type rows either by key or by their category.
 */
using LinqKit;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;


namespace CalreVik.DAL.Repository
{
    public class MetadataTypesRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, MetadataTypesRecord>, IMetadataTypesRecordRepository
    {
        public MetadataTypesRecordRepository(CalreVikContextProvider contextProvider)
            : base(contextProvider)
        {
        }

        public MetadataTypesRecord? GetById(long id)
        {
            return GetFirst(e => e.MetadataTypeId == id);
        }

        /// <summary>
        /// A null parentCategoryId makes the first test true for every row, so all types come back.
        /// A value such as 3 keeps only the types whose MetadataCategoryId is 3.
        /// </summary>
        public List<MetadataTypesRecord> GetTypes(long? parentCategoryId)
        {
            return GetList(t => parentCategoryId == null || t.MetadataCategoryId == parentCategoryId.Value);
        }
    }
}

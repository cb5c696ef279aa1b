/*
 * Read and create/update contract for MetadataTypesRecord, adding an id lookup and a list query.
 */
using System.Collections.Generic;
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IMetadataTypesRecordRepository : IReadDataRepository<MetadataTypesRecord>, ICreateUpdateDataRepository<MetadataTypesRecord>
    {
        public MetadataTypesRecord GetById(long id);
        /// <summary>
        /// The parameter is a nullable long, so null is a legal argument.
        /// </summary>
        public List<MetadataTypesRecord> GetTypes(long? parentCategoryId);
    }
}

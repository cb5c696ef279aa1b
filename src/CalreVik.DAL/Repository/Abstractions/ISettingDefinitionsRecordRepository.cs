/*
 * Read and create/update contract for SettingDefinitionsRecord, with an id lookup and a lookup by
 * key and usage.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface ISettingDefinitionsRecordRepository : IReadDataRepository<SettingDefinitionsRecord>, ICreateUpdateDataRepository<SettingDefinitionsRecord>
    {
        public SettingDefinitionsRecord GetById(long id);
        /// <summary>
        /// categoryId is a nullable long, so callers may pass null for it.
        /// </summary>
        public SettingDefinitionsRecord GetByKeyAndUsage(string settingKey, long usageId, long? categoryId);
    }
}

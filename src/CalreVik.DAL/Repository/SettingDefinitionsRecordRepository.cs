using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    /// <summary>
    /// Class providing all the methods for dealing with database in SettingDefinitionRepository
    /// </summary>
    public class SettingDefinitionsRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, SettingDefinitionsRecord>,
        ISettingDefinitionsRecordRepository
    {
        public SettingDefinitionsRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider) 
        {
        }
        public SettingDefinitionsRecord GetById(long id)
        {
            // Looks up one definition by its own key.
            return GetFirst(e => e.SettingDefinitionId == id);
        }
        /// <summary>
        /// Returns a specific <see cref="SettingDefinitionsRecord"/> based on provided key, usage identifier and optional category identifier.
        /// </summary>
        /// <param name="settingKey">Setting key</param>
        /// <param name="usageId">UsageId identifier</param>
        /// <param name="categoryId">Category identifier; when empty, any category matches</param>
        public SettingDefinitionsRecord GetByKeyAndUsage(string settingKey, long usageId, long? categoryId)
        {
            // When categoryId is null the category clause is always true, so any category matches
            // and the first row for key and usage wins; with a value, only that category matches.
            return GetFirst(s => @s.SettingUsageId == usageId &&
                                         settingKey == s.SettingKey &&
                                         (!categoryId.HasValue || s.SettingCategoryId == categoryId));
        }
    }
}

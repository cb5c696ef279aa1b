using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    /// <summary>
    /// Class providing all the methods for dealing with database in SettingUsageRepository
    /// </summary>
    public class SettingUsagesRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, SettingUsagesRecord>,
        ISettingUsagesRecordRepository
    {
        public SettingUsagesRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider)
        {
        }
        public SettingUsagesRecord GetById(long id)
        {
            // Looks up one usage by its own key.
            return GetFirst(e => e.SettingUsageId == id);
        }
        /// <summary>
        /// Get setting usage by an internal name
        /// </summary>
        /// <param name="internalName">Usage name</param>
        /// <returns>Returns element</returns>
        public SettingUsagesRecord GetByInternalName(string internalName)
        {
            // Plain equality on the internal name; collation decides case, and only the first
            // match is returned.
            return GetFirst(s => s.InternalName == internalName);
        }
    }
}

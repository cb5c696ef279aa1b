using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Criteria;
using CalreVik.Framework.DAL.Base;
using CalreVik.Framework.DAL.EF6;

namespace CalreVik.DAL.Repository
{
    /// <summary>
    /// Class providing all the methods for dealing with database in SettingCategoryRepository
    /// </summary>
    public class SettingCategoriesRecordRepository : CreateUpdateRepositoryBase<CalreVik7Entities, SettingCategoriesRecord>,
        ISettingCategoriesRecordRepository
    {
        public SettingCategoriesRecordRepository(CalreVikContextProvider contextProvider) : base(contextProvider) 
        {
        }
        public SettingCategoriesRecord GetById(long id)
        {
            // Looks up one category by its own key.
            return GetFirst(e => e.SettingCategoryId == id);
        }
        /// <summary>
        /// Get setting category by a category name
        /// </summary>
        /// <param name="categoryName">Category name</param>
        /// <returns>Returns element</returns>
        public SettingCategoriesRecord GetByInternalName(string categoryName)
        {
            // The operands are reversed compared with the other lookups, but the comparison is the
            // same plain equality; a null name matches only where EF translates it to an IS NULL
            // check.
            return GetFirst(s => categoryName == s.InternalName);
        }
    }
}

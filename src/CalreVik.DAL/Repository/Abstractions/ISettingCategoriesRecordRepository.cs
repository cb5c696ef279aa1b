using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    /// <summary>
    /// Contract for setting categories; the internal name lookup comes from IParameterElementGet.
    /// </summary>
    public interface ISettingCategoriesRecordRepository : IReadDataRepository<SettingCategoriesRecord>, ICreateUpdateDataRepository<SettingCategoriesRecord>, IParameterElementGet<SettingCategoriesRecord>
    {
        /// <summary>
        /// Returns the element by his primary key
        /// </summary>
        /// <returns></returns>
        public SettingCategoriesRecord GetById(long id);
    }
}

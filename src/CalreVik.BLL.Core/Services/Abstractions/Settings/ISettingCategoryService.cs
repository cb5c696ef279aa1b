using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Settings
{
    /// <summary>
    /// Setting category service.
    /// </summary>
    public interface ISettingCategoryService : IParameterElementService<SettingCategory>, IFindExisting, IPhysicalDeleteService<SettingCategory>
    {
        /// <summary>
        /// Forces a reload of the setting categories cache.
        /// </summary>
        void ClearCache();

        /// <summary>
        /// Gets by starting name.
        /// </summary>
        /// <param name="elementName">Name of the element.</param>
        /// <returns>A collection of settings categories that start with the given name.</returns>
        IEnumerable<SettingCategory> GetByStartNameWithoutFilter(string elementName);

        /// <summary>
        /// Determines if technology filter category is created.
        /// </summary>
        /// <param name="technologyName">Name of the technology.</param>
        /// <returns>True if the filter category exists; otherwise false.</returns>
        bool IsFilterCategoryExist(string technologyName);
    }
}

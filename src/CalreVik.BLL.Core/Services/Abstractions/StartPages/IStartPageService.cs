using CalreVik.BLL.Core.Entities.StartPages;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.StartPages
{
    /// <summary>
    /// Specific service which handles current operations on start page entity.
    /// </summary>
    public interface IStartPageService : IParameterElementService<StartPage>, IFindExisting
    {
        /// <summary>
        /// Forces a reload of the start page cache.
        /// </summary>
        void ClearCache();

        /// <summary>
        /// Saves the specified start page.
        /// </summary>
        /// <param name="fieldCategory">The start page.</param>
        void Save(StartPage fieldCategory);

        /// <summary>
        /// Saves the list.
        /// </summary>
        /// <param name="fieldCategories">The start page list.</param>
        void SaveList(IList<StartPage> fieldCategories);

        /// <summary>
        /// Deletes the specified start page.
        /// </summary>
        /// <param name="fieldCategory">The start page.</param>
        void DeletePhysical(StartPage fieldCategory);

        /// <summary>
        /// Deletes the list.
        /// </summary>
        /// <param name="fieldCategories">The start page list.</param>
        void DeleteListPhysical(IList<StartPage> fieldCategories);

        /// <summary>
        /// Gets the default start page.
        /// </summary>
        /// <returns>Default Start Page.</returns>
        StartPage GetDefaultStartPage();
    }
}

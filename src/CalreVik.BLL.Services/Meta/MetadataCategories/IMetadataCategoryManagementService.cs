using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Services.Meta.MetadataCategories
{

    /// <summary>
    /// Metadata categories in licensing order. Both methods return categories, though one
    /// description says instances.
    /// </summary>
    public interface IMetadataCategoryManagementService
    {
        /// <summary>
        /// Gets all metadata categories
        /// </summary>
        /// <returns></returns>
        IEnumerable<MetadataCategory> GetAllForLicensing();
        
        /// <summary>
        /// Gets the ordered metadata instances for licensing.
        /// </summary>
        /// <returns>A list of metadata instances ordered by language title</returns>
        IEnumerable<MetadataCategory> GetAllOrderedForLicensing();
    }
}

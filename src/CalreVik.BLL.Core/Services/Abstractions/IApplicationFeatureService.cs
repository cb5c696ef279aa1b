/*
 * Application feature access through the shared read, parameter-element and find-existing
 * contracts, plus cache clearing, save and physical delete, and lookups by internal name, by
 * category, and for security- or import-related features.
 */
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions
{
    public interface IApplicationFeatureService: IParameterElementService<ApplicationFeature>, IDataReadService<ApplicationFeature>, IFindExisting
    {
        void ClearCache();
        void Save(ApplicationFeature applicationFeature);
        void SaveList(IList<ApplicationFeature> applicationFeatures);
        void DeletePhysical(ApplicationFeature applicationFeature);
        void DeleteListPhysical(IList<ApplicationFeature> applicationFeatures);
        /// <summary>
        /// The return type is nullable, so callers have to handle a name that matches no feature.
        /// </summary>
        ApplicationFeature? GetByInternalName(string internalName);
        IEnumerable<ApplicationFeature> GetByCategory(ApplicationFeatureCategory applicationFeatureCategory);
        IEnumerable<ApplicationFeature> GetAllFeaturesRelatedToSecurity();
        IEnumerable<ApplicationFeature> GetAllFeaturesRelatedToImport();
    }
}

/*
 * Manages feature categories through the shared read, parameter-element and find-existing
 * contracts. It adds cache clearing, save and physical delete in single or list form, and five
 * getters that each return the categories of one area.
 */
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions
{
    public interface IApplicationFeatureCategoryService: IParameterElementService<ApplicationFeatureCategory>,
                                                                IDataReadService<ApplicationFeatureCategory>,
                                                                IFindExisting
    {

        void ClearCache();

        void Save(ApplicationFeatureCategory applicationFeatureCategory);
        void SaveList(IList<ApplicationFeatureCategory> applicationFeatureCategorys);
        void DeletePhysical(ApplicationFeatureCategory applicationFeatureCategory);
        void DeletePhysical(long applicationFeatureCategoryId);
        void DeleteListPhysical(IList<ApplicationFeatureCategory> applicationFeatureCategories);
        /// <summary>
        /// The five area getters (administration, organization, module, documentation, import)
        /// return IEnumerable, which may be lazily evaluated, so materialize results before
        /// enumerating them more than once.
        /// </summary>
        IEnumerable<ApplicationFeatureCategory> GetAdministrationFeatures();
        IEnumerable<ApplicationFeatureCategory> GetOrganizationFeatures();
        IEnumerable<ApplicationFeatureCategory> GetModuleFeatures();
        IEnumerable<ApplicationFeatureCategory> GetDocumentationFeatures();
        IEnumerable<ApplicationFeatureCategory> GetImportFeatures();
    }
}

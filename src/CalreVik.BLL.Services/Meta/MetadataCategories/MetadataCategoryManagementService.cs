using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Licence;
using CalreVik.Contracts.Constants.Licences;

namespace CalreVik.BLL.Services.Meta.MetadataCategories
{
    /// <summary>
    /// Service de gestion des catégories de métadonnées
    /// </summary>
    public class MetadataCategoryManagementService : IMetadataCategoryManagementService
    {
        /// <summary>
        /// Service des catégories de métadonnées
        /// </summary>
        private readonly IMetadataCategoryService _metadataCategoryService;

        /// <summary>
        /// Service des licences
        /// </summary>
        private readonly ILicenceManagementService _licenceManagementService;

        #region Constructeur

        /// <summary>
        /// Constructeur
        /// </summary>
        public MetadataCategoryManagementService(IMetadataCategoryService metadataCategoryService, ILicenceManagementService licenceManagementService)
        {
            _metadataCategoryService = metadataCategoryService;
            _licenceManagementService = licenceManagementService;
        }

        #endregion

        /// <summary>
        /// Obtenir l'ensemble des catégories de métadonnées
        /// </summary>
        /// <returns>Retourne l'ensemble des catégories de métadonnées</returns>
        public IEnumerable<MetadataCategory> GetAllForLicensing()
        {
            // The filters below are chained lazily. They only run when the caller enumerates the
            // result, and the licence checks are made when this method is called.
            var matadataCategories = _metadataCategoryService.GetAll();

            // Vérification du module GDPR
            if (!_licenceManagementService.IsModuleAvailable(LicenceModuleCode.GDPR))
            {
                // On retire de la liste des catégories, la catégorie GDPR
                matadataCategories = matadataCategories.Where(mc => mc.InternalName != "GDPR");
            }

            // Vérification du module qualité
            // On retire de la liste des catégories, la catégorie Qualité
            if (!_licenceManagementService.IsModuleAvailable(LicenceModuleCode.QUAL))
            {
                // Both filters can apply together. For example, with neither module licensed, both
                // GDPR and DataQuality are removed.
                matadataCategories = matadataCategories.Where(mc => mc.InternalName != "DataQuality");
            }

            return matadataCategories;
        }

        /// <summary>
        /// Obtenir l'ensemble des catégories de métadonnées triées
        /// </summary>
        /// <returns>Retourne l'ensemble des catégories de métadonnées triées</returns>
        public IEnumerable<MetadataCategory> GetAllOrderedForLicensing()
        {
            // OrderBy is stable, so categories that share the same DisplayOrder keep the order
            // they had in GetAll.
            return GetAllForLicensing().OrderBy(mc => mc.DisplayOrder);
        }
    }
}

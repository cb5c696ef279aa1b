/*
 * Declares links from menus to metadata types and to application features, plus lookup of one
 * feature-menu link.
 */
using CalreVik.DAL.Model;
using System.Collections.Generic;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface IMenuRightsAssociationsSeedingOperations {

        void GetOrCreateMetadataTypeMenuAssociation(MetadataTypesRecord metadataType, MenusRecord menu);

        void GetOrCreateApplicationFeatureMenuAssociation(ApplicationFeaturesRecord applicationFeature, MenusRecord menu);

        /// <summary>
        /// The bulk form takes ids instead of records and returns void, like the single forms.
        /// </summary>
        void GetOrCreateApplicationFeatureMenuAssociations(long featureId, IEnumerable<long> menuIds);

        ApplicationFeatureMenusRecord GetApplicationFeatureMenu(long featureId, long menuId);
    }

}

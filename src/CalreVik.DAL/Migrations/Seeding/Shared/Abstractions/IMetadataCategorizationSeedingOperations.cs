/*
 * Declares a three-level metadata taxonomy of families, categories and types. A category is
 * created under a family id and a type under a category id, so creation runs top-down. GetOrCreate
 * calls return seeding result wrappers and Get calls return records, and upward navigation goes
 * from type to category to family.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Results;
using CalreVik.DAL.Model;
using System.Collections.Generic;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface IMetadataCategorizationSeedingOperations {

        MetadataFamilySeedingResult GetOrCreateFamily(string internalName, string internalDescription, int? displayOrder = null);

        MetadataFamiliesRecord GetFamily(string internalName);

        MetadataCategorySeedingResult GetOrCreateCategory(string internalName, string internalDescription, long idFamily, int? displayOrder = null);

        MetadataCategoriesRecord GetCategory(string internalName, long idFamily);

        /// <summary>
        /// The optional arguments default to detecedByBrowserExtension false, no color, no display
        /// order and visible; all the others are required.
        /// </summary>
        MetadataTypeSeedingResult GetOrCreateMetadataType(
			string internalName,
			string internalDescription,
			long idCategory,
			string pictureKey,
			string styleKey,
			bool showInPortal,
			bool allowComments,
			bool usedForAiSearch,
			bool detecedByBrowserExtension = false,
			string color = null,
			int? displayOrder = null,
			bool isVisible = true);

        MetadataCategoriesRecord GetCategoryOfMetadataType(MetadataTypesRecord metadataType);

        MetadataFamiliesRecord GetFamilyOfMetadataCategory(MetadataCategoriesRecord metadataCategory);

        MetadataTypesRecord GetMetadataType(string internalName);

        List<MetadataCategoriesRecord> GetCategories(long? parentFamilyId);

        List<MetadataTypesRecord> GetMetadataTypes(long? parentCategoryId);

        List<MetadataFamiliesRecord> GetAllFamiliesDeliveredWithApplication();

        MetadataTypesRecord GetMetadataType(string metadataTypeName, string categoryInternalName, string familyInternalName, bool allowMissing = false);
    }

}

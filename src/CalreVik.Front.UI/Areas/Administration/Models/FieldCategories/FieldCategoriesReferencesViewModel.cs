/*
 * Gathers the field categories, each with the entities using it, for a references page. It also
 * carries flags for the metadata type and association customization rights and the matching URLs,
 * which may stay null.
 */
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Administration.Models.FieldCategories
{
	public class FieldCategoriesReferencesViewModel
	{
		public FieldCategoriesReferencesViewModel()
		{
			FieldCategories = new List<EntitiesUsingFieldCategories>();
        }

        public bool FromUpdate { get; set; }
        
        public List<EntitiesUsingFieldCategories> FieldCategories { get; set; }
        
        public bool HasMetadataTypeCustomizationRights { get; set; }

        public string? MetadataTypeCustomizationUrl { get; set; }

        public bool HasAssociationCustomizationRights { get; set; }

        public string? AssociationCustomizationUrl { get; set; }
    }
}

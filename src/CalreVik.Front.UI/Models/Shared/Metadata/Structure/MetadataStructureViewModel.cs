/*
 * View model for a metadata type's structure page, built on StructureWithFieldCategories. Load
 * sets EntityId and EntityType and fills the MetadataType sub-model. It then marks whether the
 * type belongs to the Functional family. Finally it converts each shown field category, adding it
 * to FieldCategories and narrowing the page-level delete and edit rights. Both constructors create
 * a MetadataTypeViewModel, so MetadataType is already set before Load runs.
 */
using CalreVik.Front.UI.Models.Shared.Abstraction;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationContext;
using Microsoft.AspNetCore.Http;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.UI.Models.Shared.Metadata.Structure
{

    public class MetadataStructureViewModel : StructureWithFieldCategories
    {


        public MetadataStructureViewModel(IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
        {
            MetadataType = new MetadataTypeViewModel();
        }

        public MetadataStructureViewModel()
        {
            MetadataType = new MetadataTypeViewModel();
        }

        public MetadataTypeViewModel MetadataType { get; set; }

        public IEnumerable<IFormFile> IconPicture { get; set; }

        public bool RefreshIcon { get; set; }

        public string Color { get; set; }

        public bool HaveDeleteRight { get; private set; }

        public bool HaveEditionRight { get; private set; }

        public bool CanBeDisplayedInPortal { get; set; }
        public bool CanBrowseCustomAssociation { get; set; }

        public void Load(MetadataStructure metadataStructure, INavigationRightsCache navigationRights)
        {
            if (metadataStructure.MetadataType.Id.HasValue)
            {
                EntityId = metadataStructure.MetadataType.Id.Value;
            }

            EntityType = "MetadataType";

            MetadataType.Load(metadataStructure.MetadataType);

            // Walks MetadataCategory then MetadataFamily, so both must be loaded. The result is
            // true only for a family whose internal name is exactly "Functional".
            CanBeDisplayedInPortal = metadataStructure.MetadataType.MetadataCategory.MetadataFamily.InternalName == "Functional";

            #region fieldcategory
            // Both rights start granted and can only be revoked. A shown category whose rights
            // deny delete or edit turns the matching flag off, while a category with null
            // MetadataRights leaves both flags alone. Example: shown categories allowing delete as
            // true, false, true end with HaveDeleteRight false.
            HaveDeleteRight = true;
            HaveEditionRight = true;
            foreach (var fieldCategoryWithFields in metadataStructure.FieldCategories)
            {
                // A category is kept if it is visible or has at least one field. A hidden category
                // with no fields is skipped and does not touch the rights flags either.
                if (fieldCategoryWithFields.FieldCategory.IsVisible || fieldCategoryWithFields.Fields.Any())
                {
                    // convert data
                    var fieldCategory = new FieldCategoryStructureViewModel();
                    fieldCategory.Load(fieldCategoryWithFields, navigationRights);
                    // Categories are appended in the order the structure lists them.
                    FieldCategories.Add(fieldCategory);

                    // check rights
                    if (fieldCategoryWithFields.MetadataRights != null)
                    {
                        if (!fieldCategoryWithFields.MetadataRights.AllowDelete)
                        {
                            HaveDeleteRight = false;
                        }

                        if (!fieldCategoryWithFields.MetadataRights.AllowEdition)
                        {
                            HaveEditionRight = false;
                        }
                    }
                }
            }
            #endregion
        }
    }
}

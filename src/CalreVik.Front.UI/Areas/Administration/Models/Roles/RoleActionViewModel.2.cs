using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.UI.Areas.Administration.Models.ApplicationFeature;
using Newtonsoft.Json;

namespace CalreVik.Front.UI.Areas.Administration.Models.Roles
{
    /// <summary>
    /// Role creation view model.
    /// </summary>
    public class RoleActionViewModel : CalreVikViewModelBase, IParameterElementModel
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RoleActionViewModel()
        {
            // Every feature family is created up front so views and binding never meet a null
            // family.
            this.ApplicationFeatureAdministrationCategories = new ApplicationFeatureFamilyViewModel();
            this.ApplicationFeatureOrganizationCategories = new ApplicationFeatureFamilyViewModel();
            this.ApplicationFeatureModule = new ApplicationFeatureFamilyViewModel();
            this.ApplicationFeatureDocumentation = new ApplicationFeatureFamilyViewModel();
            this.ApplicationFeatureImport = new ApplicationFeatureFamilyViewModel();
        }

        /// <summary>
        /// Identifier.
        /// </summary>
        public long? Id { get; set; }

        /// <summary>
        /// Role name.
        /// </summary>
        [LocalizedDisplayName("Generic.Labels", "namePlaceHolder")]
        [LocalizedRequired("Generic.Errors", "FieldMandatory")]
        public string InternalName { get; set; }

        /// <summary>
        /// Description.
        /// </summary>
        public string InternalDescription { get; set; }

        /// <summary>
        /// Indicates whether the Role is new.
        /// </summary>
        public bool IsNew => !this.Id.HasValue;

        /// <summary>
        /// Indicates whether the Role is deletable.
        /// </summary>
        public bool UserDeletable { get; set; }

        /// <summary>
        /// Application features import.
        /// </summary>
        public ApplicationFeatureFamilyViewModel ApplicationFeatureImport { get; set; }

        /// <summary>
        /// Application features administration administration categories.
        /// </summary>
        public ApplicationFeatureFamilyViewModel ApplicationFeatureAdministrationCategories { get; set; }

        /// <summary>
        /// Application feature portal search categories
        /// </summary>
        public ApplicationFeatureFamilyViewModel ApplicationFeatureOrganizationCategories { get; set; }

        /// <summary>
        /// Application feature module.
        /// </summary>
        public ApplicationFeatureFamilyViewModel ApplicationFeatureModule { get; set; }

        /// <summary>
        /// Application features documentation categories
        /// </summary>
        public ApplicationFeatureFamilyViewModel ApplicationFeatureDocumentation { get; set; }

       
        /// <summary>
        /// Metadata right grid row json
        /// </summary>
        public string MetadataRightGridRowJson { get; set; }

        /// <summary>
        /// Metadata right grid row view model
        /// </summary>
        public List<MetadataRightGridRowViewModel> MetadataRightGridRowViewModel
        {
            get
            {
                // Rows travel as a JSON string; an empty or null string yields an empty list.
                if (!string.IsNullOrEmpty(MetadataRightGridRowJson))
                {
                    // Parsed again on every read, so each access returns a new list and changes to
                    // it are not kept.
                    return JsonConvert.DeserializeObject<List<MetadataRightGridRowViewModel>>(MetadataRightGridRowJson);
                }

                return new List<MetadataRightGridRowViewModel>();
            }
        }

        /// <summary>
        /// Loads values from a role
        /// </summary>
        /// <param name="role"></param>
        public void Load(Role role)
        {
            // InternalName is filled from the localized label, not the raw internal name.
            InternalName = role.GetLabel();
            InternalDescription = role.GetDescription();
            Id = role.Id;
            UserDeletable = role.UserDeletable;
        }
    }
}

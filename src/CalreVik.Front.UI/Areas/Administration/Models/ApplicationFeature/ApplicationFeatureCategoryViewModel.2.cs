/*
 * Holds one feature category for display: Load copies the entity's label, description and id, and
 * leaves the feature list and Checked untouched.
 */
using CalreVik.BLL.Core.Entities.Features;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Contracts;

namespace CalreVik.Front.UI.Areas.Administration.Models.ApplicationFeature
{
    public class ApplicationFeatureCategoryViewModel
    {
        #region Public Properties

        public string Name { get; set; }
        public string Description { get; set; }
        public long Id { get; set; }
        public bool Checked { get; set; }

        public List<ApplicationFeatureViewModel> ApplicationFeatures { get; set; }

        #endregion

        #region Public Methods

        public void Load(ApplicationFeatureCategory applicationFeatureCategory)
        {
            Name = applicationFeatureCategory.GetLabel();
            Description = applicationFeatureCategory.GetDescription();
            // Id must have a value, or Nullable.Value throws InvalidOperationException.
            Id = applicationFeatureCategory.Id.Value;
        }
        #endregion

        #region Constructor 

        public ApplicationFeatureCategoryViewModel()
        {
            // Starting with an empty list lets features be added without a null check.
            ApplicationFeatures = new List<ApplicationFeatureViewModel>();
        }

        #endregion
    }
}

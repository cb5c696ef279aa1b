/*
 * Holds one feature category for an administration view. Load copies the category's label,
 * description and id from an ApplicationFeatureCategory. The constructor starts
 * ApplicationFeatures as an empty list, so callers can add feature view models without a null
 * check.
 */
using CalreVik.BLL.Core.Entities.Features;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Administration.Models.ApplicationFeature
{
    public class ApplicationFeatureCategoryViewModel
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public long Id { get; set; } = 0;

        public bool Checked { get; set; } = false;

        public List<ApplicationFeatureViewModel> ApplicationFeatures { get; set; }

        public void Load(ApplicationFeatureCategory applicationFeatureCategory)
        {
            Name = applicationFeatureCategory.GetLabel();
            Description = applicationFeatureCategory.GetDescription();
            // Id.Value throws InvalidOperationException when the entity's Id is null, so only
            // categories that have an id can be loaded.
            Id = applicationFeatureCategory.Id.Value;
        }

        public ApplicationFeatureCategoryViewModel()
        {
            ApplicationFeatures = new List<ApplicationFeatureViewModel>();
        }
    }
}

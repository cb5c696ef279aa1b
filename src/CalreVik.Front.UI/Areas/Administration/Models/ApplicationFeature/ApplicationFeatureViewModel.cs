/*
 * Display model for one application feature: Load copies label, internal name, description,
 * category id and id, and leaves Checked and HaveLicencing as they are.
 */
using CalreVik.BLL.Core.Entities.Features;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Contracts;

namespace CalreVik.Front.UI.Areas.Administration.Models.ApplicationFeature
{
    public class ApplicationFeatureViewModel
    {
        #region Public Properties

        public string Name { get; set; }
        public string InternalName { get; set; }
        public string Description { get; set; }
        public long ApplicationFeatureCategory { get; set; }
        public long Id { get; set; }
        public bool Checked { get; set; }
        /// <summary>
        /// Defaults to true, so a feature counts as licensed unless something sets it false.
        /// </summary>
        public bool HaveLicencing { get; set; } = true;
        #endregion



        #region Public Methods

        public void Load(CalreVik.BLL.Core.Entities.Features.ApplicationFeature applicationFeature)
        {
            Name = applicationFeature.GetLabel();
            InternalName = applicationFeature.InternalName;
            Description = applicationFeature.GetDescription();
            // Stores only the owning category's id; this and Id both need values, or Value throws.
            ApplicationFeatureCategory = applicationFeature.ApplicationFeatureCategoryId.Value;
            Id = applicationFeature.Id.Value;
        }

        #endregion

    }
}

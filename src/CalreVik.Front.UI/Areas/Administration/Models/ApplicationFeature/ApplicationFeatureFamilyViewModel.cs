/*
 * Groups feature categories and records whether any feature is licensed; Load only reads the list,
 * so it must run after the list is filled.
 */
using CalreVik.BLL.Core.Entities.Features;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Contracts;

namespace CalreVik.Front.UI.Areas.Administration.Models.ApplicationFeature
{
    public class ApplicationFeatureFamilyViewModel
    {
        #region Public Properties

        public List<ApplicationFeatureCategoryViewModel> ApplicationFeatureCategories { get; set; }
        public bool HasAtLeastOneLicense { get; set; }

        #endregion

        #region Constructor

        public ApplicationFeatureFamilyViewModel()
        {
            ApplicationFeatureCategories = new List<ApplicationFeatureCategoryViewModel>();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Each pass overwrites the flag and the loop stops at the first true. Example: category A
        /// with no licensed feature gives false, then B with one gives true and ends the loop. With
        /// no categories the flag keeps its earlier value.
        /// </summary>
        public void Load()
        {
            foreach(var category in ApplicationFeatureCategories)
            {
                HasAtLeastOneLicense = category.ApplicationFeatures.Exists(feature => feature.HaveLicencing);

                if (HasAtLeastOneLicense)
                    break;
            }
        }

        #endregion
    }
}

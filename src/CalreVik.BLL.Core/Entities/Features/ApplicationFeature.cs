/*
 * Holds one application feature as a parameter element, with an optional category found through
 * the injected category service each time Category is read. IsAdministrationSecurityFeature and
 * IsImportFeature are worked out by checking the found category against fixed category keys
 * through its Is method. There is no caching, so each flag read can call the category service
 * again.
 */
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Features
{
    /// <summary>
    /// ApplicationFeature ~ Permission
    /// </summary>
    [DebuggerDisplay("ApplicationFeature Id={Id}")]
    public class ApplicationFeature : ParameterElementBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IApplicationFeatureCategoryService _categoryService;

        /// <summary>
        /// The service is stored without a null check, and Category uses it only when
        /// ApplicationFeatureCategoryId has a value.
        /// </summary>
        public ApplicationFeature(IApplicationFeatureCategoryService categoryService)
        {
            _categoryService = categoryService;
        }

        public override string PrintableIdentifier => $"ApplicationFeature:{Id.SafeToString()} with key '{InternalName}'";

        public long? ApplicationFeatureCategoryId { get; set; }

        public ApplicationFeatureCategory Category
        {
            get
            {
                // With no category id, Category returns null, so both category flags come out
                // false through their null-conditional checks.
                if (ApplicationFeatureCategoryId.HasValue)
                {
                    return _categoryService.GetById(ApplicationFeatureCategoryId.Value, false, false);
                }
                return null;
            }
        }

        /// <summary>
        /// module picture
        /// Used for search purpose only
        /// It is not used in the application business
        /// </summary>
        public string PictureKey { get; set; }

        /// <summary>
        /// The comparison with true turns a null category (no id, or nothing found) into false.
        /// </summary>
        public bool IsAdministrationSecurityFeature => 
            this.Category?.Is("Administration_Security") == true;

        public bool IsImportFeature
        {
            get
            {
                // The keys are tried in order and the first match returns true. Each line reads
                // Category again, so one read of this flag can call the category service up to
                // five times.
                if (this.Category?.Is("Import_CSV") == true) return true;
                if (this.Category?.Is("Import_BDD") == true) return true;
                if (this.Category?.Is("Import_ETL") == true) return true;
                if (this.Category?.Is("Import_Datavizualisation") == true) return true;
                if (this.Category?.Is("Import_Connection") == true) return true;
                else return false;
            }
        }

        /// <summary>
        /// default Entities.ApplicationFeatures
        /// </summary>
        public override string TranslationGroupKey => "Entities.ApplicationFeatures";
    }
}

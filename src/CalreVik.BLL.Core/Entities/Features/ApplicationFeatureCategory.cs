/*
 * Holds a category that groups application features, adding only a picture key, a printable
 * identifier for logs and its translation group key to the parameter element base.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Features
{
    /// <summary>
    /// Allow to group ApplicationFeature
    /// </summary>
    [DebuggerDisplay("ApplicationFeatureCategory Id={Id}")]
    public class ApplicationFeatureCategory : ParameterElementBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Builds the label used in log messages from the id and the internal name key.
        /// </summary>
        public override string PrintableIdentifier => $"ApplicationFeatureCategory:{Id.SafeToString()} with key '{InternalName}'";

        /// <summary>
        /// module picture
        /// Used for search purpose only
        /// </summary>
        public string PictureKey { get; set; }

        /// <summary>
        /// default Entities.ApplicationFeaturesCategories
        /// </summary>
        public override string TranslationGroupKey => "Entities.ApplicationFeaturesCategories";
    }
}

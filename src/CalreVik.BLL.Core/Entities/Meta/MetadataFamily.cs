using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.Framework.Helpers;
using NLog;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Meta
{
    /// <summary>
    /// Top-level grouping referred to by MetadataCategory.MetadataFamilyId.
    /// </summary>
    [DebuggerDisplay("MetadataFamily Id={Id}")]
    public class MetadataFamily : ParameterElementBase
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Gets the printable identifier.
        /// </summary>
        /// <value>
        /// An identifier used to identify <see cref="IIdentifiable" /> elements in console outputs for sample.
        /// </value>
        public override string PrintableIdentifier
        {
            get
            {
                // Example: id 7 with key "Main" prints as MetadataFamily:7 with key 'Main'.
                return "MetadataFamily:" + Id.SafeToString("null") + " with key '" + InternalName + "'";
            }
        }

        /// <summary>
        /// Gets the translation key identifier prefix used to get a translation.
        /// </summary>
        /// <value>
        /// The translation key.
        /// </value>
        public override string TranslationGroupKey
        {
            get
            {
                return "Entities.MetadataFamilies";
            }
        }
    }
}

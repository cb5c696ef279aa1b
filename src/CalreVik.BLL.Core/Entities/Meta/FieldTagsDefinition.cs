using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.Helpers;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Meta
{
    /// <summary>
    /// Tag definition parameter entity; its translations are looked up under its own group key.
    /// </summary>
    [DebuggerDisplay("FieldTagsDefinition Id={Id}")]
    public class FieldTagsDefinition : ParameterElementBase
    {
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
                // Example: an unsaved tag with key "Color" prints as FieldTagsDefinition:null with
                // key 'Color'.
                return "FieldTagsDefinition:" + Id.SafeToString("null") + " with key '" + InternalName + "'";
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
                return "Entities.FieldTagsDefinition";
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool Enabled { get; internal set; }
    }
}

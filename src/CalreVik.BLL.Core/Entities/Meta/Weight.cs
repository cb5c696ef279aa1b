/*
 * Describes a unit of measure as a parameter element, fixing its printable identifier and
 * translation group and adding default and visibility flags.
 */
using System.Diagnostics;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.Framework.Helpers;

namespace CalreVik.BLL.Core.Entities.Meta
{
    /// <summary>
    /// Unit of measure a field can be expressed in (Field.WeightingId).
    /// </summary>
    [DebuggerDisplay("Weight Id={Id}")]
    public class Weight : ParameterElementBase
    {
        /// <summary>
        /// Id goes through SafeToString with "null" as the fallback text, so a weight with no id
        /// still prints, e.g. as "Weight:null with key 'kg'".
        /// </summary>
        public override string PrintableIdentifier => "Weight:" + Id.SafeToString("null") + " with key '" + InternalName + "'";

        public override string TranslationGroupKey => "Entities.Weights";

        public bool IsDefault { get; set; }

        public bool IsVisible { get; set; }
    }
}

using System.Diagnostics;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.Framework.Helpers;

namespace CalreVik.BLL.Core.Entities.Licence
{
    /// <summary>
    /// A part of the product that a licence key opens.
    /// </summary>
    [DebuggerDisplay("LicenceModule Id={Id}")]
    public class LicenceModule : ParameterElementBase
    {
        public override string PrintableIdentifier => "LicenceModule:" + Id.SafeToString("null") + " with key '" + InternalName + "'";

        public override string TranslationGroupKey => "Entities.LicenceModules";
    }
}

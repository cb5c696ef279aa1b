using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.Contracts.Constants.Globalization;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;
using System;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Globalization
{
    /// <summary>
    /// The type is read from InternalName, so renaming a stored key changes TypeEnum.
    /// </summary>
    [DebuggerDisplay("TranslationType Id={Id}")]
    public class TranslationType : ParameterElementBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public override string PrintableIdentifier => $"TranslationType:{Id.SafeToString()} with key '{InternalName}'";

        /// <summary>
        /// Translation group key on which to describe this type (actually, keyed elements are self described)
        /// </summary>
        public override string TranslationGroupKey => "Entities.TranslationTypes";

        /// <summary>
        /// Return internal description instead of (potential) translated value
        /// </summary>
        /// <param name="language">Ignored language</param>
        /// <returns>Internal description</returns>
        public override string GetDescription(ILanguage language = null)
        {
            // Language is ignored here, so this type is never shown through a translation.
            return InternalDescription;
        }

        /// <summary>
        /// 'Object types' enum
        /// </summary>
        public TranslationTypeEnum? TypeEnum
        {
            get
            {
                // Matching is exact and case-sensitive; any other name, including null, gives a
                // null TypeEnum.
                if (InternalName == "KeyedElements") { return TranslationTypeEnum.KeyedElements; }
                if (InternalName == "Entities") { return TranslationTypeEnum.Entities; }

                return null;
            }
        }
    }
}

using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Settings.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Settings
{
    /// <summary>
    /// ParameterUsage object modelling. The model definition is composed of instancable classe(s) and associated features are dynamic properties.
    /// </summary>
    [DebuggerDisplay("SettingUsage Id={Id}")]
    public class SettingUsage : ParameterElementBase, ISettingUsage
    {
        #region Entity properties

        #endregion

        #region Entity metadata

        /// <summary>
        /// Informational property that returns a string representation of the entity.
        /// </summary>
        public override string PrintableIdentifier
        {
            get { return "SettingUsage:" + this.Id.SafeToString("null") + " with key '" + this.InternalName + "'"; }
        }
        #endregion

        #region IEntityTranslatable implementation

        public override string TranslationGroupKey
        {
            get
            {
                return "Entities.SettingUsages";
            }
        }

        #endregion
    }
}

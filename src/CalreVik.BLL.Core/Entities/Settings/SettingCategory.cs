using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.Helpers;
using NLog;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Settings
{
    /// <summary>
    /// SettingCategory object modelling. The model definition is composed of instancable classe(s) and associated features are dynamic properties.
    /// </summary>
    [DebuggerDisplay("SettingCategory Id={Id}")]
    public class SettingCategory : ParameterElementBase
    {
        #region Entity properties
        #endregion

        #region Entity metadata

        /// <summary>
        /// Informational property that returns a string representation of the entity.
        /// </summary>
        public override string PrintableIdentifier
        {
            get { return "SettingCategory:" + this.Id.SafeToString("null") + " with key '" + this.InternalName + "'"; }
        }
        #endregion

        #region IEntityTranslatable implementation

        public override string TranslationGroupKey
        {
            // Translations for setting categories are looked up under this group key.
            get { return "Entities.SettingCategories"; }
        }
        #endregion


        #region Constructors
        /// <summary>
        /// Parameterless construction: no translation provider is injected here, unlike StartPage.
        /// </summary>
        public SettingCategory()
                                               : base()
        {
        }
        #endregion
    }
}

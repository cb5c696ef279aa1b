/*
 * Holds a start page entry as three route-like strings plus visibility and default flags. Its
 * label translations are looked up under the group key "Entities.StartPages" through the provider
 * handed to ParameterElementBase.
 */
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.Helpers;
using NLog;
using System;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.StartPages
{
    /// <summary>
    /// StartPage object modelling. The model definition is composed of instancable classe(s) and associated features are dynamic properties.
    /// </summary>
    [DebuggerDisplay("{PrintableIdentifier}")]
    public class StartPage : ParameterElementBase
    {
        static Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The translation provider goes only to the base class; this class keeps no reference to
        /// it.
        /// </summary>
        public StartPage(IEntityTranslationProvider entityTranslationProvider) : base(entityTranslationProvider)
        { }

        public override string PrintableIdentifier
        {
            // SafeToString supplies "null" for an unsaved entry, so Id null with key "home" prints
            // as FieldCategory:null with key 'home'.
            get { return "FieldCategory:" + this.Id.SafeToString("null") + " with key '" + this.InternalName + "'"; }
        }

        #region Entity properties

        public string Area { get; set; }

        public string Controller { get; set; }

        public string Action { get; set; }

        public bool IsVisible { get; set; }

        public bool IsDefault { get; set; }
        #endregion

        #region IEntityTranslatable implementation

        public override string TranslationGroupKey
        {
            get
            {
                return "Entities.StartPages";
            }
        }
        #endregion
    }
}

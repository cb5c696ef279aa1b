/*
 * Describes a language with its culture columns (LCID, ISO name, English and native names),
 * display keys, ordering, and flags for default and visible. GetLabel asks an entity translation
 * provider for the label, passing NativeName as the default text. The provider is fetched from the
 * global dependency container on every call. GetAsCultureInfo builds a .NET CultureInfo from the
 * LCID.
 */
using Autofac;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.Helpers;
using NLog;
using System;
using System.Diagnostics;
using System.Globalization;

namespace CalreVik.BLL.Core.Entities.Globalization
{
    [DebuggerDisplay("Language Id={Id}")]
    public class Language : ILanguage, IIdentifiable, ITranslatableEntity
    {
        #region Properties

        /// <summary>
        /// An entity counts as new until it has an Id.
        /// </summary>
        public bool IsNew => !Id.HasValue;
        public string PrintableIdentifier => "Language:" + Id.SafeToString() + " with key '" + EnglishName + "'";

        #endregion //Properties

        #region Columns

        public long? Id { get; set; }
        public string EnglishName { get; set; }
        public string NativeName { get; set; }
        public int LCID { get; set; }
        public string ISOName { get; set; }
        public string PictureKey { get; set; }
        public string StyleKey { get; set; }
        public int? DisplayOrder { get; set; }

        #endregion //Columns

        #region Business properties

        public bool IsDefault { get; set; }
        public bool IsVisible { get; set; }

        #endregion //Business properties

        #region ITranslate implementation

        public string TranslationGroupKey => "Entities.Languages";

        public string GetLabel(ILanguage language = null)
        {
            try
            {
                // The provider comes from the static container here, not from the constructor, so
                // a container that is not built yet fails inside the try.
                var _entityTranslationProvider = DependencyLocator.Container.Resolve<IEntityTranslationProvider>();
                return _entityTranslationProvider.GetLabel(this, NativeName, language);
            }
            catch (Exception ex)
            {
                // Any failure, including a failed resolve, is logged as a warning and turned into
                // fixed placeholder text, so GetLabel never throws to its caller.
                Logger.Warn(ex, "Unable to resolve translation for " + PrintableIdentifier);
                return "Internal error while resolving translation";
            }
        }

        public CultureInfo GetAsCultureInfo()
        {
            try
            {
                // CultureInfo throws for an LCID it does not know. That exception is wrapped with
                // the language Id so callers get one TechnicalException type.
                return new CultureInfo(LCID);
            }
            catch (Exception ex)
            {
                throw new TechnicalException(TechnicalExceptionCodesEnum.CultureInfo, "Unable to create CultureInfo for language " + Id, ex);
            }
        }

        #endregion //ITranslate implementation

        private readonly static ILogger Logger = LogManager.GetCurrentClassLogger();
    }
}

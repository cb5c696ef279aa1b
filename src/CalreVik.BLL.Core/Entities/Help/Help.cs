/*
 * Holds help text identified by area, controller and action, with DefaultHelp as the untranslated
 * text. The translation provider is injected through the constructor and must not be null.
 * GetLabel passes DefaultHelp as the default text and turns any failure into a logged warning and
 * a placeholder string. Validate yields no errors, so IsValid returns true.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace CalreVik.BLL.Core.Entities.Help
{
    [DebuggerDisplay("Help Id={Id}")]
    public class Help : IIdentifiable, IValidatable, ITranslatableEntity
    {
        #region DI

        private readonly IEntityTranslationProvider _entityTranslationProvider;

        public Help(IEntityTranslationProvider entityTranslationProvider)
        {
            // Rejecting null here lets GetLabel call the provider without its own check.
            _entityTranslationProvider = entityTranslationProvider ?? throw new ArgumentNullException(nameof(entityTranslationProvider));
        }

        #endregion //DI

        #region Properties

        public bool IsNew => !Id.HasValue;
        public string PrintableIdentifier => "Help:" + Id.SafeToString();

        #endregion //Properties

        #region Columns

        public long? Id { get; set; }
        public string Area { get; set; }
        public string Controller { get; set; }
        public string Action { get; set; }
        public string DefaultHelp { get; set; }

        #endregion //Columns

        #region Laziness properties

        #endregion //Laziness properties

        #region Foreign key one/many

        #endregion //Foreign key one/many

        #region Foreign key many/one

        #endregion //Foreign key many/one

        #region Identification and delete information

        /// <summary>
        /// The update stamps can only be set from inside this assembly.
        /// </summary>
        public DateTime? UpdateTime { get; internal set; }
        public long? UpdateUserId { get; internal set; }

        #endregion //Identification and delete information

        #region Validations

        /// <summary>
        /// Because this is an iterator, a null factory throws only once the result is enumerated.
        /// It yields no errors.
        /// </summary>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory == null)
            {
                throw new NullReferenceException(nameof(modelAnomalyFactory));
            }

            yield break;
        }

        public bool IsValid()
        {
            var tmptyEntityModelErrorFactory = new SimpleEntityModelErrorFactory();
            return !Validate(tmptyEntityModelErrorFactory).Any();
        }

        #endregion //Validations

        #region ITranslatableEntity implementation

        public string TranslationGroupKey => "Entities.Help";

        public string GetLabel(ILanguage language = null)
        {
            try
            {
                // DefaultHelp is given to the provider as the default text for the current or
                // given language.
                return _entityTranslationProvider.GetLabel(this, DefaultHelp, language);
            }
            catch (Exception ex)
            {
                // Exceptions are swallowed after logging, so a caller always gets a string.
                Logger.Warn(ex, "Unable to resolve translation for " + PrintableIdentifier);
                return "Internal error while resolving translation";
            }
        }

        #endregion //ITranslatableEntity implementation

        private readonly static ILogger Logger = LogManager.GetCurrentClassLogger();
    }
}

/*
 * Holds extra help text linked to a help record by HelpId, with DefaultComplement as its
 * untranslated text. GetLabel asks the injected translation provider for the label, passing
 * DefaultComplement as the default text. Any exception becomes a logged warning and a placeholder
 * string. Validate yields nothing, so IsValid returns true.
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
    [DebuggerDisplay("HelpComplement Id={Id}")]
    public class HelpComplement : IIdentifiable, IValidatable, ITranslatableEntity
    {
        #region DI

        private readonly IEntityTranslationProvider _entityTranslationProvider;

        public HelpComplement(IEntityTranslationProvider entityTranslationProvider)
        {
            // The provider is stored as given without a null check. A null value shows up later as
            // an exception inside GetLabel, where the catch turns it into the placeholder.
            _entityTranslationProvider = entityTranslationProvider;
        }

        #endregion //DI

        #region Properties

        public bool IsNew => !Id.HasValue;
        public string PrintableIdentifier => "HelpComplement:" + Id.SafeToString();

        #endregion //Properties

        #region Columns

        public long? Id { get; set; }
        /// <summary>
        /// HelpId is a non-nullable long, so it is 0 until assigned.
        /// </summary>
        public long HelpId { get; set; }
        public string DefaultComplement { get; set; }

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
        /// The null check is deferred until enumeration, because this method is an iterator. No
        /// errors are ever yielded.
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

        public string TranslationGroupKey => "Entities.HelpComplement";

        public string GetLabel(ILanguage language = null)
        {
            try
            {
                return _entityTranslationProvider.GetLabel(this, DefaultComplement, language);
            }
            catch (Exception ex)
            {
                // The failure is logged with the identifier, and the caller receives fixed
                // placeholder text instead of an exception.
                Logger.Warn(ex, "Unable to resolve translation for " + PrintableIdentifier);
                return "Internal error while resolving translation";
            }
        }

        #endregion //ITranslatableEntity implementation

        private readonly static ILogger Logger = LogManager.GetCurrentClassLogger();
    }
}

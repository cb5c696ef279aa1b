using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.Constants.Globalization;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace CalreVik.BLL.Core.Entities.Scheduler
{
    /// <summary>
    /// Entity class for ScheduleAgent
    /// </summary>
    [DebuggerDisplay("ScheduleAgent Id={Id}")]
    public class ScheduleAgent: IIdentifiable, IValidatable, IWithInternalFields, ITranslatableEntity
    {
        private readonly IEntityTranslationProvider _entityTranslationProvider;

        public ScheduleAgent(IEntityTranslationProvider entityTranslationProvider)
        {
            _entityTranslationProvider = entityTranslationProvider;
        }

        /// <summary>
        /// Returns true if this instance of <see cref="ScheduleAgent"/> has not yet been saved into db
        /// </summary>
        public bool IsNew => !Id.HasValue;

        /// <summary>
        /// Returns a string of the form ScheduleAgent:100856
        /// </summary>
        public string PrintableIdentifier => $"ScheduleAgent:{Id.SafeToString("null")}";
        /// <summary>
        /// Technical identifier of the entity with getter and setter
        /// </summary>
        public long? Id { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleAgent.InternalName"/>
        /// </summary>
        public string InternalName { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleAgent.InternalDescription"/>
        /// </summary>
        public string InternalDescription { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleAgent.Url"/>
        /// </summary>
        public string Url { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleAgent.Port"/>
        /// </summary>
        public int Port { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleAgent.Login"/>
        /// </summary>
        public string Login { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleAgent.Password"/>
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Sets field <see cref="InternalName"/> and <see cref="InternalDescription"/>
        /// </summary>
        /// <param name="internalName"></param>
        /// <param name="internalDescription"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public void SetInternalFields(string internalName, string internalDescription = null)
        {
            // A name that is empty or only whitespace is rejected, so InternalName is never set to
            // a blank value by this method.
            if (string.IsNullOrWhiteSpace(internalName))
            {
                throw new ArgumentNullException(nameof(internalName));
            }

            // Renaming a saved entity is allowed; it is only logged as a warning, not blocked.
            if (!IsNew && ( InternalName != null))
            {
                Logger.Warn($"Attempt to update {nameof(InternalName)} or Description of already existing entity {PrintableIdentifier}");
            }
            // The name is trimmed before it is cut to 500 characters, so surrounding spaces do not
            // use up length; for example, 510 characters with 5 spaces at each end are first
            // trimmed to 500 and so lose nothing.
            InternalName = internalName.SafeTrim().SafeSubstring(500);

            // A null description leaves the existing one unchanged, while an empty string
            // overwrites it.
            if (internalDescription != null)
            {
                InternalDescription = internalDescription.SafeTrim().SafeSubstring(1000);
            }
        }

        /// <summary>
        /// Returns translation group identifier for this entity, is called by globalization service in charge of returning appropriate translations for the entity
        /// </summary>
        public string TranslationGroupKey => "Entities.ScheduleAgents";
        /// <summary>
        /// Allows external consumer to request label for this entity instance. 
        /// </summary>
        /// <param name="language">Optional parameter to specify the language for language, if not specified will rely on the user's preference</param>
        /// <returns>Returns translated label from database or internal name if a translation wasn't found</returns>
        public string GetLabel(ILanguage language = null)
        {
            try
            {
                // When no translation exists, the provider is given InternalName as the fallback
                // text.
                return _entityTranslationProvider.GetLabel(this, InternalName, language);
            }
            catch (Exception e)
            {
                // Translation failures are never thrown to callers; they are logged, and a fixed
                // placeholder text is returned instead.
                Logger.Warn(e, $"Unable to resolve translation for {PrintableIdentifier}");
                return "Internal error while resolving translation";
            }
        }
        /// <summary>
        /// Returns translated description of current instance
        /// </summary>
        /// <returns></returns>
        public string GetDescription()
        {
            try
            {
                // The description uses the Description label type, with an empty string as its
                // fallback in place of InternalDescription.
                return _entityTranslationProvider.GetLabel(this, TranslationLabelTypes.Description, string.Empty);
            }
            catch (Exception e)
            {
                Logger.Warn(e, $"Unable to resolve translation for {PrintableIdentifier}");
                return "Internal error while resolving translation";
            }
        }

        /// <summary>
        /// Applies validations rules of this record. The sink is a factory method for creating output validation item
        /// </summary>
        /// <param name="modelAnomalyFactory"></param>
        /// <returns></returns>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory is null)
            {
                throw new NullReferenceException(nameof(modelAnomalyFactory));
            }
            // There are no rules for this entity, so once the factory check passes the result is
            // always empty.
            yield break;
        }

        /// <summary>
        /// Returns true if instance passes all validation rules, false otherwise
        /// </summary>
        public bool IsValid()
        {
            IEntityModelErrorFactory factory = new SimpleEntityModelErrorFactory();
            return !Validate(factory).Any();
        }
        /// <summary>
        /// A static logger is shared by all instances, which keeps per-entity construction cheap.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

    }
}

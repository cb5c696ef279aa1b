using Autofac;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;
using CalreVik.Framework.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace CalreVik.BLL.Core.Entities.Scheduler
{
    /// <summary>
    /// This object is equivalent of tech_ExecutionMessages
    /// </summary>
    [DebuggerDisplay("ScheduleExecutionResultMessage Id={Id}")]
    public class ScheduleExecutionResultMessage : IIdentifiable, IValidatable, ITranslatableEntity
    {
        private IEntityTranslationProvider _entityTranslationProvider;

        /// <summary>
        /// Returns true if this instance of <see cref="ScheduleExecutionResultMessage"/> has not yet been saved into db
        /// </summary>
        public bool IsNew => !Id.HasValue;

        /// <summary>
        /// Returns a string of the form ScheduleExecutionResultMessage:100856
        /// </summary>
        public string PrintableIdentifier => $"ScheduleExecutionResultMessage:{Id.SafeToString("null")}";
        /// <summary>
        /// Technical identifier of the entity with getter and setter
        /// </summary>
        public long? Id { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionResultMessage.InternalName"/>
        /// </summary>
        public string InternalName { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionResultMessage.InternalDescription"/>
        /// </summary>
        public string InternalDescription { get; set; }
        /// <summary>
        /// Mapped on <see cref="IScheduleExecutionResultMessage.MessageComplement"/>
        /// </summary>
        public string MessageComplement { get; set; }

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
        /// Returns translation group identifier for this entity, is called by globalization service in charge of returning appropriate translations for the entity
        /// </summary>
        public string TranslationGroupKey => "Entities.EntitiesScheduleExecutionResultMessage";
        /// <summary>
        /// Allows external consumer to request label for this entity instance. 
        /// </summary>
        /// <param name="language">Optional parameter to specify the language for language, if not specified will rely on the user's preference</param>
        /// <returns></returns>
        public string GetLabel(ILanguage language = null)
        {
            // Any failure, including a failed container resolve, is logged and turned into a
            // placeholder text.
            try
            {
                //A ternary is not used here to avoid stack overflow and prevent logging loop
                if (_entityTranslationProvider == null)
                {
                    // The provider is resolved lazily on the first label request and then kept for
                    // the life of this instance.
                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug($"On runtime resolve of {nameof(_entityTranslationProvider)} for {GetType().FullName}");
                    }

                    _entityTranslationProvider = DependencyLocator.Container.Resolve<IEntityTranslationProvider>();
                }

                // InternalName is the fallback when no translation is found.
                return _entityTranslationProvider.GetLabel(this, InternalName, language);
            }
            catch (Exception e)
            {
                Logger.Warn(e, $"Unable to resolve translation for {PrintableIdentifier}");
                return "Internal error while resolving translation";
            }
        }

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
    }
}

/*
 * Scheduler frequency lookup entry with an internal name, description and display order. It has no
 * constructor taking a translation provider. Instead, GetLabel fetches one from the global
 * dependency container the first time it is needed and keeps it in a field for later calls.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Entities.Scheduler
{
    /// <summary>
    /// Represents the ScheduleFrequency entity
    /// Each field is a property.
    /// </summary>
    [DebuggerDisplay("ScheduleFrequency Id={Id}")]
    public  class ScheduleFrequency : IIdentifiable, IValidatable, ITranslatableEntity
    {
        #region Properties
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Not readonly because GetLabel fills it on demand; it starts null for every instance.
        /// </summary>
        private IEntityTranslationProvider _entityTranslationProvider;
        public bool IsNew => !Id.HasValue;
        public string PrintableIdentifier => "ScheduleFrequency:" + Id.SafeToString("null");
        /// <summary>
        /// Gets and/or sets the ScheduleFrequency Id
        /// Key property
        /// </summary>
        public long? Id { get; set; }
        /// <summary>
        /// Gets and/or sets the ScheduleFrequency InternalName
        /// 
        /// </summary>
        public string InternalName { get; set; }

        /// <summary>
        /// Gets and/or sets the ScheduleFrequency InternalDescription
        /// 
        /// </summary>
        public string InternalDescription { get; set; }

        /// <summary>
        /// Gets and/or sets the ScheduleFrequency DisplayOrder
        /// 
        /// </summary>
        public int? DisplayOrder { get; set; }
        #endregion
        #region Validate

        /// <summary>
        /// No rules apply; the null check is deferred until enumeration because this is an
        /// iterator.
        /// </summary>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory == null)
            {
                throw new NullReferenceException("modelAnomalyFactory");
            }

            yield break;
        }

        public bool IsValid()
        {
            IEntityModelErrorFactory modelAnomalyFactory = new SimpleEntityModelErrorFactory();
            return !Validate(modelAnomalyFactory).Any();
        }
        #endregion
        #region GetLabel

        public string TranslationGroupKey => "Entities.ScheduleFrequencies";

        public string GetLabel(ILanguage? language = null)
        {
            try
            {
                // A null field means no resolution has succeeded yet; after one success, later
                // calls skip the container.
                if (_entityTranslationProvider == null)
                {
                    // The IsDebugEnabled guard avoids building the interpolated message when debug
                    // logging is off.
                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug($"On runtime resolve of {nameof(_entityTranslationProvider)} for {this.GetType().FullName}");
                    }

                    // If resolving throws, the catch below returns the fallback text and the field
                    // stays null, so the next call tries again.
                    _entityTranslationProvider = Autofac.ResolutionExtensions.Resolve <IEntityTranslationProvider>(CalreVik.Framework.DependencyInjection.DependencyLocator.Container);
                }
                return _entityTranslationProvider.GetLabel(this, InternalName, language);
            }
            catch (Exception ex)
            {
                // Any error from resolution or translation ends here, logged as a warning with the
                // printable identifier.
                Logger.Warn(ex, $"Unable to resolve translation for {PrintableIdentifier}");
                return "Internal error while resolving translation";
            }
        }
        #endregion
    }
}

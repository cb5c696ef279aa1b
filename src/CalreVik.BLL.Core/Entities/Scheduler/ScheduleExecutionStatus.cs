/*
 * Scheduler execution status lookup entry with an internal name, description and display order,
 * translated through a provider passed to the constructor. GetLabel uses InternalName as the
 * translation key within the Entities.EntitiesScheduleExecutionStatus group. On provider errors it
 * returns a fixed fallback text instead of throwing. Validation adds no rules.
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
    /// Represents the ScheduleExecutionStatus entity
    /// Each field is a property.
    /// </summary>
    [DebuggerDisplay("ScheduleExecutionStatus Id={Id}")]
    public  class ScheduleExecutionStatus : IIdentifiable, IValidatable, ITranslatableEntity
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Stored as given; the constructor does not check for null, and GetLabel copes with a null
        /// provider by returning null.
        /// </summary>
        private readonly IEntityTranslationProvider _entityTranslationProvider;
        /// <summary>
        /// Initializes a new instance of the <see cref="ScheduleExecutionStatus"/> class
        /// </summary>
        public ScheduleExecutionStatus(IEntityTranslationProvider entityTranslationProvider)
        {
            _entityTranslationProvider = entityTranslationProvider;
        }
        #region Properties
        public bool IsNew => !Id.HasValue;
        public string PrintableIdentifier => "ScheduleExecutionStatus:" + Id.SafeToString("null");
        /// <summary>
        /// Gets and/or sets the ScheduleExecutionStatus Id
        /// Key property
        /// </summary>
        public long? Id { get; set; }
        /// <summary>
        /// Gets and/or sets the ScheduleExecutionStatus InternalName
        /// 
        /// </summary>
        public string InternalName { get; set; }

        /// <summary>
        /// Gets and/or sets the ScheduleExecutionStatus InternalDescription
        /// 
        /// </summary>
        public string InternalDescription { get; set; }

        /// <summary>
        /// Gets and/or sets the ScheduleExecutionStatus DisplayOrder
        /// 
        /// </summary>
        public int? DisplayOrder { get; set; }
        #endregion
        #region Validate

        /// <summary>
        /// No property rules apply: with a non-null factory the sequence is empty, and a null
        /// factory fails only once enumeration starts.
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
            // True for every instance, since the locally created factory is never null.
            return !Validate(modelAnomalyFactory).Any();
        }
        #endregion
        #region GetLabel

        public string TranslationGroupKey => "Entities.EntitiesScheduleExecutionStatus";

        public string GetLabel(ILanguage? language = null)
        {
            try
            {
                // The null-conditional call yields null instead of throwing when no provider was
                // injected.
                return _entityTranslationProvider?.GetLabel(this, InternalName, language);
            }
            catch (Exception ex)
            {
                // Provider exceptions are logged as warnings with the entity's printable
                // identifier and turned into a fixed message, so a failed translation does not
                // break the caller.
                Logger.Warn(ex, $"Unable to resolve translation for {PrintableIdentifier}");
                return "Internal error while resolving translation";
            }
        }
        #endregion
    }
}

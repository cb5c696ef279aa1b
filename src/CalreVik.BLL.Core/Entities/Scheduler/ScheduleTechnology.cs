using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using NLog;
using System.Diagnostics;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Entities.Scheduler
{
    /// <summary>
    /// scheduler
    /// Represents the ScheduleTechnology entity
    /// Each field is a property.
    /// </summary>
    [DebuggerDisplay("ScheduleTechnology Id={Id}")]
    public  class ScheduleTechnology : ParameterElementBase, IIdentifiable, IValidatable, ITranslatableEntity
    {
        #region Properties
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public ScheduleTechnology(IEntityTranslationProvider entityTranslationProvider) : base(entityTranslationProvider)
        {
        }
        public override string PrintableIdentifier => "ScheduleTechnology:" + Id.SafeToString("null");
        /// <summary>
        /// Gets and/or sets the ScheduleTechnology JobInternalName
        /// </summary>
        public string JobInternalName { get; set; }

        /// <summary>
        /// Gets and/or sets the ScheduleTechnology CategoryInternalName
        /// </summary>
        public string CategoryInternalName { get; set; }

        /// <summary>
        /// Gets and/or sets the ScheduleTechnology DefaultScheduleAgentId
        /// </summary>
        public long? DefaultScheduleAgentId { get; set; }

        /// <summary>
        /// Base URI of the technology's API, as its API client reports it (not stored).
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// The translation group that ParameterElementBase uses to look up labels for this entity.
        /// </summary>
        public override string TranslationGroupKey => "Entities.ScheduleTechnologies";


        #endregion
        #region Is

        /// <summary>
        /// True only when the name matches one of these five technology constants. The match is by
        /// the constant's identifier text taken from nameof, not by its value.
        /// </summary>
        public bool IsInternalTechnology()
        {
            // Renaming a constant changes the string compared here, so it must stay in step with
            // the stored internal name.
            return  Is(CalreVik.Contracts.Constants.Scheduler.ScheduleTechnologyKeys.FavoriteMail)
                    || Is(CalreVik.Contracts.Constants.Scheduler.ScheduleTechnologyKeys.WorkflowValidation)
                    || Is(CalreVik.Contracts.Constants.Scheduler.ScheduleTechnologyKeys.ExportCleanup)
                    || Is(CalreVik.Contracts.Constants.Scheduler.ScheduleTechnologyKeys.AiSearchIndexer) 
                    || Is(CalreVik.Contracts.Constants.Scheduler.ScheduleTechnologyKeys.ScheduleCleanup);
        }
        #endregion

    }
}

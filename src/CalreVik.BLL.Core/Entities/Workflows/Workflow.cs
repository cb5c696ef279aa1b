/*
 * Holds a workflow definition: its enabled flag, default transition id, internal name fields, and
 * soft-delete and creation data. It also carries lists of its states, transitions, start-state
 * links and metadata type links. The lists stay null until something assigns them, and
 * RelatedEntitiesLoaded reports whether the first three are present. Validation requires a
 * non-blank InternalName, and deletion and translation follow the same pattern as the state and
 * transition entities.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.Constants.Globalization;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;

namespace CalreVik.BLL.Core.Entities.Workflows
{
	[DebuggerDisplay("Workflow Id={Id}")]
	public class Workflow : IValidatable, ILogicalDelete, IWithInternalFields, ITranslatableEntity, IIdentifiable, ICreationTracking
	{
        private readonly IEntityTranslationProvider _entityTranslationProvider;

        public Workflow(IEntityTranslationProvider entityTranslationProvider)
        {
            _entityTranslationProvider = entityTranslationProvider;
        }

        public bool IsNew => !Id.HasValue;

        public string PrintableIdentifier => $"{GetType().Name}:{Id.SafeToString()}";

        /// <summary>
        /// Empty lists count as loaded, and only null means not loaded. MetadataTypesWorkflows is
        /// not checked, so it may still be null when this is true.
        /// </summary>
        public bool RelatedEntitiesLoaded => States != null && TransitionStartStates != null && Transitions != null;
		
		#region Members 

        public long? Id { get; set; }
        public string InternalName { get; set; }
        public string InternalDescription { get; set; }
        public bool Enabled { get; set; }
		public long? DefaultTransitionId { get; set; }

		#region ICreationTracking

		public DateTime? CreationTime { get; internal set; }
		public long? CreationUserId { get; internal set; }

		#endregion
		#region ILogicalDelete

		public DateTime? DeleteTime { get; internal set; }
		public long? DeleteUserId { get; internal set; }
		public bool DeleteAtNextSave { get; internal set; }
		public bool IsDeleted => DeleteTime != null;

		/// <summary>
		/// A deletionId throws first. An existing mark then returns early, which must happen before
		/// the IsDeleted test because the first call already set DeleteTime. After that,
		/// already-deleted and unsaved entities throw. On success DeleteTime is set in UTC, and
		/// DeleteUserId may be null.
		/// </summary>
		public void MarkForDeletion(long? deleteUserId = null, long? deletionId = null)
		{
			if (deletionId != null)
			{
				throw new NotImplementedException("The Workflow entity does not support deletions");
			}

			if (DeleteAtNextSave)
			{
				//Marked for deletion already
				return;
			}

			if (IsDeleted)
			{
				throw new InvalidOperationException($"{GetType().Name} with Id {Id} : unable to delete an entity already deleted");
			}

			if (IsNew)
			{
				throw new InvalidOperationException($"{GetType().Name} : unable to delete an entity with PK = null");
			}

			DeleteTime = DateTime.UtcNow;
			DeleteUserId = deleteUserId;

			DeleteAtNextSave = true;
		}

        #endregion
        public List<TransitionsStartState> TransitionStartStates { get; set; }
        public List<State> States { get; set; }
        public List<Transition> Transitions { get; set; }
        public List<MetadataTypesWorkflow> MetadataTypesWorkflows { get; set; }

        #endregion

        #region IValidatable
        /// <summary>
        /// A null, empty or whitespace-only InternalName yields one Mandatory error. The factory
        /// null check is deferred until enumeration.
        /// </summary>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory == null) throw new NullReferenceException(nameof(modelAnomalyFactory));

            if (string.IsNullOrWhiteSpace(this.InternalName))
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.Mandatory, "InternalName");
            }
        }


        /// <summary>
        /// Any() stops at the first yielded error, so a blank name makes this false.
        /// </summary>
        public bool IsValid()
        {
            var anomalyFactory = new ModelValidation.SimpleEntityModelErrorFactory(); //Dumb model error factory used to find one anomaly, because is enough to conclude that object is not valid
            var anomalies = Validate(anomalyFactory);
            return !anomalies.Any();
        }
        #endregion

        /// <summary>
        /// Blank names throw. Renaming an existing entity that already has a name only logs a
        /// warning and then proceeds. The name goes through SafeTrim then SafeSubstring with 500,
        /// and the description with 1000. A null description leaves the current one as is.
        /// </summary>
        public void SetInternalFields(string internalName, string internalDescription = null)
        {
            if (string.IsNullOrWhiteSpace(internalName))
            {
                throw new ArgumentNullException(nameof(internalName));
            }

            if (!IsNew && InternalName != null)
            {
                Logger.Warn(
                    $"Attempt to update {nameof(InternalName)} or Description of already existing entity {PrintableIdentifier}");
            }

            InternalName = internalName.SafeTrim().SafeSubstring(500);
            if (internalDescription != null)
            {
                InternalDescription = internalDescription.SafeTrim().SafeSubstring(1000);
            }
        }

        #region ITranslatableEntity
        public string TranslationGroupKey => "Entities.Workflow";

        /// <summary>
        /// Nothing is cached, and a null language is passed on to the provider as is. Failures are
        /// logged and a fixed message is returned instead of the exception.
        /// </summary>
        public string GetLabel(ILanguage language = null)
		{
			try
			{
				return _entityTranslationProvider.GetLabel(this, InternalName, language);
			}
			catch (Exception ex)
			{
				Logger.Warn(ex, $"Unable to resolve translation for {PrintableIdentifier}");
				return "Internal error while resolving translation";
			}
		}


        public string GetDescription()
        {
            try
            {
                // Requests the Description label type, and handles errors like GetLabel.
                return _entityTranslationProvider.GetLabel(this, TranslationLabelTypes.Description, string.Empty);
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, $"Unable to resolve translation for {PrintableIdentifier}");
                return "Internal error while resolving translation";
            }
        }
        #endregion

        #region Logger

        //Logger
        private static ILogger _logger;
        private static ILogger Logger
        {
            // Created on first use and shared by all Workflow instances.
            get { return _logger ?? (_logger = LogManager.GetCurrentClassLogger()); }
        }
        #endregion
	}
}

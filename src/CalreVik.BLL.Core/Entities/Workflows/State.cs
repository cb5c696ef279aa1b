/*
 * Holds one workflow state: its start and final flags, an optional expiration transition, internal
 * name fields, soft-delete and creation data, and a translated label. SetInternalFields normalises
 * text before storing it. MarkForDeletion stamps the deletion data once, and repeat calls do
 * nothing while the mark is pending. GetLabel caches the translated label per language.
 * Translation failures come back as a fixed message instead of an exception.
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
	[DebuggerDisplay("State Id={Id}")]
	public class State : IIdentifiable, IValidatable, ILogicalDelete, IWithInternalFields, ITranslatableEntity, ICreationTracking
    {
		private readonly IEntityTranslationProvider _entityTranslationProvider;

		public State(IEntityTranslationProvider entityTranslationProvider)
		{
            _entityTranslationProvider = entityTranslationProvider;
		}
		
		public bool IsNew => !Id.HasValue;

        public string PrintableIdentifier => $"{GetType().Name}:{Id.SafeToString()}";

        /// <summary>
        /// MemberwiseClone copies fields by value, so the copy shares the translation provider and
        /// starts with the same cached label and language id.
        /// </summary>
        public State ShallowCopy()
        {
            return (State)MemberwiseClone();
        }

        #region Members 

        public long? Id { get; set; }
		public long WorkflowId { get; set; }
		public long? ExpirationTransitionId { get; set; }

        public string InternalName { get; set; }
        public string InternalDescription { get; set; }
        /// <summary>
        /// A null or blank name throws. On an existing entity that already has a name, a warning is
        /// logged but the new values are still written. The name passes through SafeTrim then
        /// SafeSubstring with 500, and the description likewise with 1000. A null description
        /// leaves the stored one unchanged.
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
		public string DisplayColor { get; set; }
		public int? DaysBeforeExpiration { get; set; }
		public bool IsStart { get; set; }
		public bool IsFinal { get; set; }

        #region ICreationTracking

        /// <summary>
        /// The internal setters allow writes of creation data only from within this assembly.
        /// </summary>
        public DateTime? CreationTime { get; internal set; }
        public long? CreationUserId { get; internal set; }

        #endregion

        #region ILogicalDelete

        public DateTime? DeleteTime { get; internal set; }
        public long? DeleteUserId { get; internal set; }
        public bool DeleteAtNextSave { get; internal set; }
        public bool IsDeleted => DeleteTime != null;

        /// <summary>
        /// Both values are cleared together, so no expiration day count is left behind without its
        /// transition.
        /// </summary>
        public void RemoveExpirationTransition()
		{
			ExpirationTransitionId = null;
			DaysBeforeExpiration = null;
		}

        /// <summary>
        /// A deletionId throws before anything else. A pending mark then returns silently. That
        /// return must come before the IsDeleted test: the first call already set DeleteTime, so
        /// without it a second call would throw. An unsaved entity with no Id cannot be marked.
        /// </summary>
        public void MarkForDeletion(long? deleteUserId = null, long? deletionId = null)
        {
            if (deletionId != null)
            {
                throw new NotImplementedException("The State entity does not support deletions");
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

            // The time is taken in UTC, and deleteUserId may be null.
            DeleteTime = DateTime.UtcNow;
            DeleteUserId = deleteUserId;

            DeleteAtNextSave = true;
        }

		#endregion
		#endregion

		#region IValidatable
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory == null) throw new NullReferenceException(nameof(modelAnomalyFactory));

            // Only the combination is rejected, so a state may be neither start nor final. One
            // error is yielded, attached to IsFinal.
            if (IsStart && IsFinal)
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.BusinessLogicException, nameof(this.IsFinal), "State can't be start and final");
            }
        }

        public bool IsValid()
        {
            var anomalyFactory = new ModelValidation.SimpleEntityModelErrorFactory(); //Dumb model error factory used to find one anomaly, because is enough to conclude that object is not valid
            var anomalies = Validate(anomalyFactory);
            return !anomalies.Any();
        }

        #endregion

        #region ITranslatableEntity
        public string TranslationGroupKey => "Entities.WorkflowStates";

        private string _stateLabel;
        private long? _stateLabelLanguageId;
		/// <summary>
		/// The label is cached together with the id of the language it was resolved for, and reused
		/// only while that id matches. For example, calls with language 1, then 1, then 2 reach the
		/// provider on the first and third calls only. A null language falls back to the
		/// translation context's language. Exceptions are logged and replaced by a fixed message.
		/// </summary>
		public string GetLabel(ILanguage language = null)
		{
            try
            {
                var translationLanguage = language ?? _entityTranslationProvider.TranslationContext.GetTranslationLanguage();
                if (_stateLabel == null || _stateLabelLanguageId != translationLanguage.Id)
                {
                    _stateLabel = _entityTranslationProvider.GetLabel(this, InternalName, translationLanguage);
                    _stateLabelLanguageId = translationLanguage.Id;
                }
                return _stateLabel;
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
                // Nothing is cached here: each call asks the provider for the Description label
                // type.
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
            // The logger is created on first use and then shared by all State instances.
            get { return _logger ?? (_logger = LogManager.GetCurrentClassLogger()); }
        }
        #endregion
	}
}

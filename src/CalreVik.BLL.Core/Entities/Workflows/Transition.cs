/*
 * Holds one workflow transition: its arrival state id, start flag, internal name fields,
 * soft-delete and creation data, and a translated label and description. ArrivalState is loaded
 * through the state service on each read. Deletion and internal-field handling follow the same
 * rules as the state entity, and translation errors are logged and turned into a fixed message. No
 * validation rules are defined.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.Constants.Globalization;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;

namespace CalreVik.BLL.Core.Entities.Workflows
{
	[DebuggerDisplay("Transition Id={Id}")]
	public class Transition : IIdentifiable, IValidatable, ILogicalDelete, IWithInternalFields, ITranslatableEntity, ICreationTracking
    {
		private readonly IEntityTranslationProvider _entityTranslationProvider;
		private readonly IStateService _stateService;

		public Transition(IEntityTranslationProvider entityTranslationProvider, IStateService stateService)
		{
			_entityTranslationProvider = entityTranslationProvider;
			_stateService = stateService;
		}

        public bool IsNew => !Id.HasValue;

        public string PrintableIdentifier => $"{GetType().Name}:{Id.SafeToString()}";

        /// <summary>
        /// The clone shares both injected services with the original.
        /// </summary>
        public Transition ShallowCopy()
        {
            return (Transition)MemberwiseClone();
        }

        #region Members 

        public long? Id { get; set; }
		public long? ArrivalStateId { get; set; }

		/// <summary>
		/// Returns null when no arrival state is set. Otherwise the state service is queried on
		/// every access.
		/// </summary>
		public State ArrivalState => ArrivalStateId == null ? null : _stateService.GetById(ArrivalStateId.Value);

        public string InternalName { get; set; }
        public string InternalDescription { get; set; }
        /// <summary>
        /// Blank names throw. An existing entity that already has a name gets a warning logged and
        /// is still overwritten. Name and description go through SafeTrim then SafeSubstring, with
        /// 500 and 1000 respectively, and a null description keeps the current one.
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
		public bool IsStart { get; set; }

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
        /// A deletionId throws first. A second call while DeleteAtNextSave is set returns without
        /// touching DeleteTime. That check must come before IsDeleted, because DeleteTime is
        /// already set by then. New entities without an Id are rejected.
        /// </summary>
        public void MarkForDeletion(long? deleteUserId = null, long? deletionId = null)
        {
            if (deletionId != null)
            {
                throw new NotImplementedException("The Transition entity does not support deletions");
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
		#endregion

		#region IValidatable
        /// <summary>
        /// Only the factory is checked, and that check runs only once the result is enumerated.
        /// </summary>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory == null) throw new NullReferenceException(nameof(modelAnomalyFactory)); 

            yield break;
        }

        /// <summary>
        /// With no rules and a fresh non-null factory, this returns true.
        /// </summary>
        public bool IsValid()
        {
            var anomalyFactory = new ModelValidation.SimpleEntityModelErrorFactory(); //Dumb model error factory used to find one anomaly, because is enough to conclude that object is not valid
            var anomalies = Validate(anomalyFactory);
            return !anomalies.Any();
        }

        #endregion

        #region ITranslatableEntity
        public string TranslationGroupKey => "Entities.WorkflowTransitions";

		/// <summary>
		/// The language is passed through unchanged, null included, and nothing is cached, so each
		/// call reaches the provider. Any failure is logged and a fixed message returned.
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
                // Requests the Description label type, and handles errors as GetLabel does.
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
            // Created on first use and shared by all Transition instances.
            get { return _logger ?? (_logger = LogManager.GetCurrentClassLogger()); }
        }
        #endregion
	}
}

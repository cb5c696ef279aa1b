using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Contracts.Constants.Workflows;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Entities.Workflows
{
    /// <summary>
    /// Records each state a metadata instance or association entered, together with what caused the
    /// move.
    /// </summary>
    [DebuggerDisplay("MetadataStatesHistory Id={Id}")]
    public class MetadataStatesHistory : IIdentifiable, IValidatable, ICreationTracking
    {
        public bool IsNew => !Id.HasValue;
        
        public string PrintableIdentifier
        {
            get { return "MetadataStatesHistory:" + Id.SafeToString(forNull: "null"); }
        }

        /// <summary>
        /// Only one of MetadataId and AssociationId stays set, and the other is cleared. Target
        /// values not listed leave both untouched.
        /// </summary>
        public void SetRelatedId(TargetWorkflowEnum targetWorkflowEnum, long id)
        {
            switch (targetWorkflowEnum)
            {
                case TargetWorkflowEnum.Metadata:
                    AssociationId = null;
                    MetadataId = id;
                    break;
                case TargetWorkflowEnum.Association:
                    AssociationId = id;
                    MetadataId = null;
                    break;
            }
        }

        /// <summary>
        /// Target values not listed give null, the same as an unset ID.
        /// </summary>
        public long? GetRelatedId(TargetWorkflowEnum targetWorkflowEnum)
        {
            switch (targetWorkflowEnum)
            {
                case TargetWorkflowEnum.Metadata:
                    return MetadataId;
                case TargetWorkflowEnum.Association:
                    return AssociationId;
            }
            return null;
        }

        /* Properties */

        /// <summary>
        /// Id
        /// Columns type: bigint
        /// </summary>
        public long? Id { get; set; } // id

        /// <summary>
        /// References State.id
        /// Columns type: bigint
        /// </summary>
        public long? StateId { get; set; } // state_id

        /// <summary>
        /// References MetadataInstance.id
        /// Columns type: bigint
        /// </summary>
        public long? MetadataId { get; set; } // metadata_id

        /// <summary>
        /// References Association.id
        /// Columns type: bigint
        /// </summary>
        public long? AssociationId { get; set; } // association_id

        /// <summary>
        /// References EventTrigger.id
        /// Columns type: bigint
        /// Columns may be null: YES
        /// </summary>
        public long? EventTriggerId { get; set; } // eventTrigger_id

        /// <summary>
        /// Creation time
        /// Columns type: datetime
        /// Columns may be null: YES
        /// </summary>
        public DateTime? CreationTime { get; set; } // creation_time

        /// <summary>
        /// References User.id
        /// Columns type: bigint
        /// Columns may be null: YES
        /// </summary>
        public long? CreationUserId { get; set; } // creation_user_id

        /// <summary>
        /// If true, this transition was an automatic one.
        /// Columns type: bit
        /// </summary>
        public bool AutomaticTransition { get; set; } // automatic_transition

        // Validation



        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            // This throws instead of yielding an error. Because the method is an iterator, the
            // throw happens only when the sequence is enumerated, for example inside IsValid.
            if (modelAnomalyFactory == null)
                throw new NullReferenceException("modelAnomalyFactory");
            // Exactly one of these must hold: an automatic transition with no user, or a user
            // transition with a user. For example, automatic with user 5 fails, and manual with no
            // user fails.
            if (AutomaticTransition && CreationUserId.HasValue
                || !AutomaticTransition && !CreationUserId.HasValue)
                throw new ConstraintException("This is either an automatic transition or a user action.");

            yield break;
        }

        public bool IsValid()
        {
            IEntityModelErrorFactory entityModelErrorFactory = new SimpleEntityModelErrorFactory();
            // A broken automatic/user rule makes this throw a ConstraintException instead of
            // returning false.
            return !Validate(entityModelErrorFactory).Any();
        }
    }
}

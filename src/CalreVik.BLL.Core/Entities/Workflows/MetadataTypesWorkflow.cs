/*
 * Links a workflow to an event trigger and to either a metadata type or an association definition,
 * all stored as nullable ids. RelatedTypeId picks which of the two type ids applies to a given
 * workflow target. The EventTrigger and Workflow properties load the referenced entities on each
 * read. The trigger comes through the injected service, and the workflow through a service
 * resolved from the global dependency container. Validation reports no errors.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Autofac;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.Contracts.Constants.Workflows;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Entities.Workflows
{
    [DebuggerDisplay("MetadataTypesWorkflow Id={Id}")]
    public class MetadataTypesWorkflow : IIdentifiable, IValidatable
    {
        private readonly IEventTriggerService _eventTriggerService;
        
        public MetadataTypesWorkflow(IEventTriggerService eventTriggerService)
        {
            _eventTriggerService = eventTriggerService;
        }

        public bool IsNew => !Id.HasValue;

        public string PrintableIdentifier
        {
            get { return "MetadataTypesWorkflow:" + Id.SafeToString(forNull: "null"); }
        }

        /// <summary>
        /// Maps the target kind to the matching id: Metadata returns MetadataTypeId and Association
        /// returns AssociationDefinitionId. Any other enum value returns null, as does a matching
        /// target whose id is unset.
        /// </summary>
        public long? RelatedTypeId(TargetWorkflowEnum targetWorkflowEnum)
        {
            switch (targetWorkflowEnum)
            {
                case TargetWorkflowEnum.Metadata:
                    return MetadataTypeId;
                case TargetWorkflowEnum.Association:
                    return AssociationDefinitionId;
            }
            return null;
        }

        /// <summary>
        /// Loads the trigger through the injected service on every read; null when EventTriggerId
        /// is unset.
        /// </summary>
        public EventTrigger EventTrigger => EventTriggerId.HasValue ? _eventTriggerService.GetById(EventTriggerId.Value) : null;

        /// <summary>
        /// Resolves IWorkflowService from DependencyLocator.Container at read time rather than
        /// through the constructor, so the container must be built before this property is read.
        /// The three boolean flags are passed to GetById as written.
        /// </summary>
        public Workflow Workflow => WorkflowId.HasValue ? DependencyLocator.Container.Resolve<IWorkflowService>().GetById(WorkflowId.Value, true, true, false) : null;

        /* Properties */
        /// <summary>
        /// Id
        /// Columns type: bigint
        /// </summary>
        public long? Id { get; set; } // id

        /// <summary>
        /// References Workflow.id
        /// Columns type: bigint
        /// Columns may be null: YES
        /// </summary>
        public long? WorkflowId { get; set; } // workflow_id

        /// <summary>
        /// References EventTrigger.id
        /// Columns type: bigint
        /// Columns may be null: YES
        /// </summary>
        public long? EventTriggerId { get; set; } // eventTrigger_id

        /// <summary>
        /// References MetadataType.id
        /// Columns type: bigint
        /// Columns may be null: YES
        /// </summary>
        public long? MetadataTypeId { get; set; } // metadata_type_id

        /// <summary>
        /// References AssociationDefinition.id
        /// Columns type: bigint
        /// Columns may be null: YES
        /// </summary>
        public long? AssociationDefinitionId { get; set; } // association_definition_id

        /// <summary>
        /// The factory null check runs on first enumeration because this is an iterator; no errors
        /// are produced, so IsValid returns true.
        /// </summary>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory == null)
                throw new NullReferenceException("modelAnomalyFactory");
            yield break;
        }
        
        public bool IsValid()
        {
            IEntityModelErrorFactory entityModelErrorFactory = new SimpleEntityModelErrorFactory();
            return !Validate(entityModelErrorFactory).Any();
        }
    }
}

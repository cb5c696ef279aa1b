/*
 * Describes a workflow event trigger as a parameter element that can point, by id, at a metadata
 * creation origin and at a metadata operation. The two services passed to the constructor resolve
 * those ids each time the matching property is read. IsDeletionTrigger classifies the trigger from
 * its internal name alone.
 */
using System.Diagnostics;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.Framework.Helpers;

namespace CalreVik.BLL.Core.Entities.Workflows
{
    [DebuggerDisplay("EventTrigger Id={Id}")]
    public class EventTrigger : ParameterElementBase
    {
        private readonly IMetadataCreationOriginService _metadataCreationOriginService;
        private readonly IMetadataOperationService _metadataOperationService;
        
        public EventTrigger(IMetadataCreationOriginService metadataCreationOriginService, IMetadataOperationService metadataOperationService)
        {
            _metadataCreationOriginService = metadataCreationOriginService;
            _metadataOperationService = metadataOperationService;
        }
        
        public long? MetadataCreationOriginId { get; set; }
        public long? MetadataOperationId { get; set; }

        public override string PrintableIdentifier
        {
            get { return "EventTrigger:" + Id.SafeToString(forNull: "null") + " with key '" + InternalName + "'"; }
        }

        public override string TranslationGroupKey => "Entities.WorkflowEventTriggers";

        /// <summary>
        /// Calls the service on every read rather than caching the result; returns null without
        /// touching the service when no id is set.
        /// </summary>
        public MetadataCreationOrigin MetadataCreationOrigin
        {
            get { return MetadataCreationOriginId.HasValue ? _metadataCreationOriginService.GetById(MetadataCreationOriginId.Value) : null; }
        }

        public MetadataOperation MetadataOperation
        {
            get { return MetadataOperationId.HasValue ? _metadataOperationService.GetById(MetadataOperationId.Value) : null; }
        }

        /// <summary>
        /// True only for the four listed internal names; the == comparison is ordinal and
        /// case-sensitive, so any other spelling or casing returns false.
        /// </summary>
        public bool IsDeletionTrigger()
        {
            return (InternalName == "MetadataDeleteFromPortal")
                   || (InternalName == "MetadataDeleteFromAdvancedModule")
                   || (InternalName == "MetadataDeleteFromCSV")
                   || (InternalName == "MetadataDeleteFromConnector");
        }
    }
}

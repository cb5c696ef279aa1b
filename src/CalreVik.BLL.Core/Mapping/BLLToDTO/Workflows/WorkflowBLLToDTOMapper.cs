/*
 * Converts workflows between the Workflow entity and WorkflowDTO in both directions. Workflow is
 * constructed with an IEntityTranslationProvider, so the mapper keeps the injected provider and
 * supplies it to every entity that ReverseMap creates. Map builds a DTO through its parameterless
 * constructor. The ToInstance methods copy identity, name, description, the Enabled flag, the
 * creation and deletion audit fields and the default transition id.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.DTO.Workflows;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Workflows
{
    public class WorkflowBLLToDTOMapper : BaseMapper<Workflow, WorkflowDTO>
    {
        /// <summary>
        /// Needed only when ReverseMap builds a Workflow.
        /// </summary>
        private readonly IEntityTranslationProvider _entityTranslationProvider;

        public WorkflowBLLToDTOMapper(IEntityTranslationProvider entityTranslationProvider)
        {
            _entityTranslationProvider = entityTranslationProvider;
        }

        public override WorkflowDTO Map(Workflow source)
        {
            var target = new WorkflowDTO();

            MapToInstance(source, target);

            return target;
        }

        public override Workflow ReverseMap(WorkflowDTO source)
        {
            var target = new Workflow(_entityTranslationProvider);

            ReverseMapToInstance(source, target);

            return target;
        }

        public override void MapToInstance(Workflow source, WorkflowDTO target)
        {
            target.Id = source.Id;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.Enabled = source.Enabled;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
            // Only DefaultTransitionId is copied; this mapper carries no other transition data
            // across.
            target.DefaultTransitionId = source.DefaultTransitionId;
        }

        public override void ReverseMapToInstance(WorkflowDTO source, Workflow target)
        {
            // Unlike the task mappers, this one assigns the name and description directly instead
            // of going through SetInternalFields.
            target.Id = source.Id;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.Enabled = source.Enabled;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
            target.DefaultTransitionId = source.DefaultTransitionId;
        }
    }
}

/*
 * Converts task states between the TaskState entity and TaskStateDTO in both directions. It copies
 * identity, name and description, display colour and order, and the IsStart and IsFinal flags. Map
 * and ReverseMap create an empty target and delegate to the matching ToInstance method.
 */
using CalreVik.BLL.Core.Entities.Tasks;
using CalreVik.Contracts.DTO.Task;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Task
{
    public class TaskStateBLLToDTOMapper : BaseMapper<Entities.Tasks.TaskState, TaskStateDTO>
    {
        public override TaskStateDTO Map(Entities.Tasks.TaskState source)
        {
            var target = new TaskStateDTO();

            MapToInstance(source, target);

            return target;
        }

        public override Entities.Tasks.TaskState ReverseMap(TaskStateDTO source)
        {
            var target = new Entities.Tasks.TaskState();

            ReverseMapToInstance(source, target);

            return target;
        }

        public override void MapToInstance(Entities.Tasks.TaskState source, TaskStateDTO target)
        {
            target.Id = source.Id;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;

            target.DisplayColor = source.DisplayColor;
            target.DisplayOrder = source.DisplayOrder;

            // Both flags are copied as they are; the mapper does not check whether a state is
            // marked as start and final at once.
            target.IsStart = source.IsStart;
            target.IsFinal = source.IsFinal;
        }

        public override void ReverseMapToInstance(TaskStateDTO source, Entities.Tasks.TaskState target)
        {
            target.Id = source.Id;
            // Name and description are set together through SetInternalFields, the same way the
            // task mapper writes them back.
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.DisplayColor = source.DisplayColor;
            target.DisplayOrder = source.DisplayOrder;

            target.IsStart = source.IsStart;
            target.IsFinal = source.IsFinal;
        }
    }
}

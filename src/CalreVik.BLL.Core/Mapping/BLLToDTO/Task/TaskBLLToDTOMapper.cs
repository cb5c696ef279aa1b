/*
 * Converts tasks between the Task entity and TaskDTO in both directions. Map and ReverseMap create
 * an empty target and delegate to the ToInstance methods. Those methods copy identity, name,
 * description, deadline and the Done flag, plus the creation, update and deletion audit fields.
 */
using CalreVik.BLL.Core.Entities.Tasks;
using CalreVik.Contracts.DTO.Task;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Task
{
    public class TaskBLLToDTOMapper : BaseMapper<Entities.Tasks.Task, TaskDTO>
    {
        /// <summary>
        /// Takes no dependencies, so unlike the tag or value list mappers it can be created without
        /// any services.
        /// </summary>
        public TaskBLLToDTOMapper()
        {

        }

        public override TaskDTO Map(Entities.Tasks.Task source)
        {
            var target = new TaskDTO();

            MapToInstance(source, target);

            return target;
        }

        public override Entities.Tasks.Task ReverseMap(TaskDTO source)
        {
            var target = new Entities.Tasks.Task();

            ReverseMapToInstance(source, target);

            return target;
        }

        public override void MapToInstance(Entities.Tasks.Task source, TaskDTO target)
        {
            target.Id = source.Id;
            // In the outbound direction, the name and description are read straight from the
            // entity's properties.
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DeadLine = source.DeadLine;
            target.Done = source.Done;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.UpdateTime = source.UpdateTime;
            target.UpdateUserId = source.UpdateUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
        }

        public override void ReverseMapToInstance(TaskDTO source, Entities.Tasks.Task target)
        {
            target.Id = source.Id;
            // In the inbound direction, name and description go through SetInternalFields instead
            // of property setters, so whatever that method does with the pair applies to DTO
            // input. The remaining properties are assigned directly.
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.DeadLine = source.DeadLine;
            target.Done = source.Done;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.UpdateTime = source.UpdateTime;
            target.UpdateUserId = source.UpdateUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
        }

    }
}

/*
 * Converts task assignments between the Assignment entity and AssignmentDTO in both directions.
 * Map and ReverseMap create a fresh target with its parameterless constructor and delegate to
 * MapToInstance or ReverseMapToInstance. Both copy methods handle the same nine properties, so
 * adding a property means editing both of them.
 */
using CalreVik.BLL.Core.Entities.Tasks;
using CalreVik.Contracts.DTO.Task;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Task
{
    public class AssignmentBLLToDTOMapper : BaseMapper<Entities.Tasks.Assignment, AssignmentDTO>
    {
        public override AssignmentDTO Map(Entities.Tasks.Assignment source)
        {
            var target = new AssignmentDTO();

            MapToInstance(source, target);

            return target;
        }

        public override Entities.Tasks.Assignment ReverseMap(AssignmentDTO source)
        {
            var target = new Entities.Tasks.Assignment();

            ReverseMapToInstance(source, target);

            return target;
        }

        public override void MapToInstance(Entities.Tasks.Assignment source, AssignmentDTO target)
        {
            // A null source throws NullReferenceException here, because the first property read
            // dereferences it.
            target.Id = source.Id;
            target.TaskId = source.TaskId;
            target.UserId = source.UserId;
            target.RoleId = source.RoleId;
            target.Comment = source.Comment;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
        }

        public override void ReverseMapToInstance(AssignmentDTO source, Entities.Tasks.Assignment target)
        {
            // Overwrites each listed property on an existing entity, including the deletion
            // fields, so whatever the DTO holds, even null, replaces the entity's value.
            target.Id = source.Id;
            target.TaskId = source.TaskId;
            target.UserId = source.UserId;
            target.RoleId = source.RoleId;
            target.Comment = source.Comment;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
        }
    }
}

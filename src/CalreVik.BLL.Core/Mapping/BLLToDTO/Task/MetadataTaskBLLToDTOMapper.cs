/*
 * Copies three identifiers, Id, MetadataId and TaskId, between MetadataTask entities and
 * MetadataTaskDTO in either direction. Map and ReverseMap create an empty target and delegate to
 * the matching ToInstance method.
 */
using CalreVik.BLL.Core.Entities.Tasks;
using CalreVik.Contracts.DTO.Task;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Task
{
    public class MetadataTaskBLLToDTOMapper : BaseMapper<Entities.Tasks.MetadataTask, MetadataTaskDTO>
    {
        public override MetadataTaskDTO Map(Entities.Tasks.MetadataTask source)
        {
            var target = new MetadataTaskDTO();

            MapToInstance(source, target);

            return target;
        }

        public override Entities.Tasks.MetadataTask ReverseMap(MetadataTaskDTO source)
        {
            var target = new Entities.Tasks.MetadataTask();

            ReverseMapToInstance(source, target);

            return target;
        }

        public override void MapToInstance(Entities.Tasks.MetadataTask source, MetadataTaskDTO target)
        {
            // Unlike the other mappers here, no audit or deletion fields are carried, so only
            // these three values survive a round trip.
            target.Id = source.Id;
            target.MetadataId = source.MetadataId;
            target.TaskId = source.TaskId;
        }

        public override void ReverseMapToInstance(MetadataTaskDTO source, Entities.Tasks.MetadataTask target)
        {
            target.Id = source.Id;
            target.MetadataId = source.MetadataId;
            target.TaskId = source.TaskId;
        }
    }
}

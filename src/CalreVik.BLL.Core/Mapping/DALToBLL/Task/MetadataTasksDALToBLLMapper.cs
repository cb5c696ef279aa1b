/*
 * Converts links between metadata and tasks, going between MetadataTasksRecord and MetadataTask
 * and copying the link key and both foreign keys. Map and ReverseMap create the target and pass it
 * to the ToInstance methods.
 */
using CalreVik.BLL.Core.Entities.Tasks;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Task
{
    public class MetadataTasksDALToBLLMapper : BaseMapper<MetadataTasksRecord, MetadataTask>
    {
        public override MetadataTask Map(MetadataTasksRecord source)
        {
            var target = new MetadataTask();

            MapToInstance(source, target);

            return target;
        }

        public override MetadataTasksRecord ReverseMap(MetadataTask source)
        {
            var target = new MetadataTasksRecord();

            ReverseMapToInstance(source, target);

            return target;
        }

        public override void MapToInstance(MetadataTasksRecord source, MetadataTask target)
        {
            target.Id = source.MetadataTaskId;
            target.MetadataId = source.MetadataId;
            target.TaskId = source.TaskId;
        }

        public override void ReverseMapToInstance(MetadataTask source, MetadataTasksRecord target)
        {
            // Without an Id, the record keeps its current key, so a new link can be passed in as
            // it is.
            if (source.Id.HasValue)
            {
                target.MetadataTaskId = source.Id.Value;
            }

            // Both foreign keys must be set; a null MetadataId or TaskId makes .Value throw
            // InvalidOperationException.
            target.MetadataId = source.MetadataId!.Value;
            target.TaskId = source.TaskId!.Value;
        }
    }
}

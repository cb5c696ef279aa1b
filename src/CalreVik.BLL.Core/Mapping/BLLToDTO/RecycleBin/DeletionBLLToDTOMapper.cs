/*
 * Copies deletion records to and from their DTO: the id, the delete type id and the schedule
 * execution id. Both directions create a new target and delegate to the in-place methods, with no
 * services involved.
 */
using CalreVik.BLL.Core.Entities.RecycleBin;
using CalreVik.Contracts.DTO.RecycleBin;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.RecycleBin
{
    public class DeletionBLLToDTOMapper : BaseMapper<Deletion, DeletionDTO>
    {
        #region Constructors

        /// <summary>
        /// Takes no dependencies, and the constructor does nothing.
        /// </summary>
        public DeletionBLLToDTOMapper()
        {
        }

        #endregion

        #region Methods

        public override DeletionDTO Map(Deletion source)
        {
            DeletionDTO lResult = new();

            MapToInstance(source, lResult);

            return lResult;
        }

        public override void MapToInstance(Deletion source, DeletionDTO target)
        {
            target.Id = source.Id;
            // The related delete type and schedule execution are carried only as ids; no nested
            // objects are mapped.
            target.DeleteTypeId = source.DeleteTypeId;
            target.ScheduleExecutionId = source.ScheduleExecutionId;
        }

        public override Deletion ReverseMap(DeletionDTO source)
        {
            Deletion lResult = new();

            ReverseMapToInstance(source, lResult);

            return lResult;
        }

        public override void ReverseMapToInstance(DeletionDTO source, Deletion target)
        {
            target.Id = source.Id;
            target.DeleteTypeId = source.DeleteTypeId;
            target.ScheduleExecutionId = source.ScheduleExecutionId;
        }

        #endregion
    }
}

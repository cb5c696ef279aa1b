/*
 * Converts task state history records between the StatesHistory entity and StatesHistoryDTO in
 * both directions. Map and ReverseMap build an empty target through its parameterless constructor
 * and pass it to the matching ToInstance method, which does the property copying.
 */
using CalreVik.BLL.Core.Entities.Tasks;
using CalreVik.Contracts.DTO;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.BLLToDTO.Task
{
    /// <summary>
    /// StatesHistoryDTO lives in CalreVik.Contracts.DTO, not in the Task sub-namespace, which
    /// is why that using is imported.
    /// </summary>
    public class StatesHistoryBLLToDTOMapper : BaseMapper<Entities.Tasks.StatesHistory, StatesHistoryDTO>
    {
        public override StatesHistoryDTO Map(Entities.Tasks.StatesHistory source)
        {
            var target = new StatesHistoryDTO();

            MapToInstance(source, target);

            return target;
        }

        public override Entities.Tasks.StatesHistory ReverseMap(StatesHistoryDTO source)
        {
            var target = new Entities.Tasks.StatesHistory();

            ReverseMapToInstance(source, target);

            return target;
        }

        public override void MapToInstance(Entities.Tasks.StatesHistory source, StatesHistoryDTO target)
        {
            // Carries creation and update audit fields but no deletion fields. A round trip
            // therefore keeps the task id, the state id, the comment and both audit pairs.
            target.Id = source.Id;
            target.TaskId = source.TaskId;
            target.TaskStateId = source.TaskStateId;
            target.Comment = source.Comment;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.UpdateTime = source.UpdateTime;
            target.UpdateUserId = source.UpdateUserId;
        }

        public override void ReverseMapToInstance(StatesHistoryDTO source, Entities.Tasks.StatesHistory target)
        {
            // Mirrors MapToInstance: the same eight properties flow back, and an existing entity
            // passed in has each of them overwritten by the DTO's values.
            target.Id = source.Id;
            target.TaskId = source.TaskId;
            target.TaskStateId = source.TaskStateId;
            target.Comment = source.Comment;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.UpdateTime = source.UpdateTime;
            target.UpdateUserId = source.UpdateUserId;

        }
    }
}

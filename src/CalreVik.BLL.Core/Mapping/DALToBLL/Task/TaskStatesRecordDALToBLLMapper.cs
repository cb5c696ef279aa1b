using CalreVik.BLL.Core.Entities.Tasks;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Task
{
    /// <summary>
    /// Maps state definitions. There are no audit fields, so saving needs no acting user.
    /// </summary>
    public class TaskStatesRecordDALToBLLMapper : BaseMapper<TaskStatesRecord, TaskState>
    {
        #region Methods

        #region Methods - Public

        /// <summary>
        /// Map DAL type to BLL type.
        /// </summary>
        /// <param name="source">DAL instance</param>
        /// <returns>BLL instance</returns>
        public override TaskState Map(TaskStatesRecord source)
        {
            TaskState target = new();

            MapToInstance(source, target);

            return target;
        }

        /// <summary>
        /// Map BLL type to DAL type.
        /// </summary>
        /// <param name="source">BLL instance</param>
        /// <returns>DAL instance</returns>
        public override TaskStatesRecord ReverseMap(TaskState source)
        {
            TaskStatesRecord target = new();

            ReverseMapToInstance(source, target);

            return target;
        }

        /// <summary>
        /// Map DAL type to BLL type to existing instance.
        /// </summary>
        /// <param name="source">DAL instance</param>
        /// <param name="target">Target BLL instance</param>
        public override void MapToInstance(TaskStatesRecord source, TaskState target)
        {
            target.Id = source.TaskStateId;
            // Name and description are set through SetInternalFields rather than direct
            // properties.
            target.SetInternalFields(source.InternalName, source.InternalDescription);
            target.DisplayColor = source.DisplayColor;
            target.DisplayOrder = source.DisplayOrder;
            target.IsStart = source.IsStart;
            target.IsFinal = source.IsFinal;
        }

        /// <summary>
        /// Map BLL type to DAL type to existing instance.
        /// </summary>
        /// <param name="source">BLL instance</param>
        /// <param name="target">Target DAL instance</param>
        public override void ReverseMapToInstance(TaskState source, TaskStatesRecord target)
        {
            // Without an Id the key is left unset, so the store treats the state as new.
            if (source.Id.HasValue)
                target.TaskStateId = source.Id.Value;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DisplayColor = source.DisplayColor;
            target.DisplayOrder = source.DisplayOrder;
            target.IsStart = source.IsStart;
            target.IsFinal = source.IsFinal;
        }

        #endregion

        #endregion
    }
}

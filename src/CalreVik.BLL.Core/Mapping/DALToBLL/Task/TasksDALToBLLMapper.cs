using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Tasks;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Task
{
    /// <summary>
    /// Maps work item records. The update audit fields depend on IsNew and on whether a delete user
    /// is set.
    /// </summary>
    public class TasksDALToBLLMapper : BaseMapper<TasksRecord, Entities.Tasks.Task>
    {
        #region Fields - Services

        private readonly System.Lazy<IActingUserManager> _actingUserManager;

        #endregion

        #region Constructors

        /// <summary>
        /// Create new instance of <see cref="TasksDALToBLLMapper" />.
        /// </summary>
        /// <param name="entityTranslationProvider">Instance of <see cref="IEntityTranslationProvider" />.</param>
        public TasksDALToBLLMapper(IEntityTranslationProvider entityTranslationProvider)
        {
            _actingUserManager = new System.Lazy<IActingUserManager>(() => DependencyLocator.Container.Resolve<IActingUserManager>());
        }

        #endregion

        #region Methods

        #region Methods - Public

        /// <summary>
        /// Map DAL type to BLL type.
        /// </summary>
        /// <param name="source">DAL instance</param>
        /// <returns>BLL instance</returns>
        public override Entities.Tasks.Task Map(TasksRecord source)
        {
            Entities.Tasks.Task target = new();

            MapToInstance(source, target);

            return target;
        }

        /// <summary>
        /// Map BLL type to DAL type.
        /// </summary>
        /// <param name="source">BLL instance</param>
        /// <returns>DAL instance</returns>
        public override TasksRecord ReverseMap(Entities.Tasks.Task source)
        {
            TasksRecord target = new();

            ReverseMapToInstance(source, target);

            return target;
        }

        /// <summary>
        /// Map DAL type to BLL type to existing instance.
        /// </summary>
        /// <param name="source">DAL instance</param>
        /// <param name="target">Target BLL instance</param>
        public override void MapToInstance(TasksRecord source, Entities.Tasks.Task target)
        {
            target.Id = source.TaskId;
            // Name and description go through SetInternalFields rather than direct properties on
            // the business object.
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

        /// <summary>
        /// Map BLL type to DAL type to existing instance.
        /// </summary>
        /// <param name="source">BLL instance</param>
        /// <param name="target">Target DAL instance</param>
        public override void ReverseMapToInstance(Entities.Tasks.Task source, TasksRecord target)
        {
            if (source.Id.HasValue)
                target.TaskId = source.Id.Value;
            target.InternalName = source.InternalName;
            target.InternalDescription = source.InternalDescription;
            target.DeadLine = source.DeadLine;
            target.Done = source.Done;

            // Creation time is filled only when missing and is also written back to the source.
            source.CreationTime = target.CreationTime = source.CreationTime ?? System.DateTime.UtcNow;
            // The acting user is looked up only when CreationUserId is null. The result is stored
            // on the source first and then copied to the record.
            target.CreationUserId = source.CreationUserId ?? (source.CreationUserId = (long?)_actingUserManager.Value.GetCurrentlyActingUserId());

            // New items leave the record's update fields at their defaults.
            if (source.IsNew is false)
            {
                // A deleted item keeps its existing update time and user, so deleting does not
                // look like an edit.
                if (source.DeleteUserId is null)
                {
                    // The update time and the update user are both refreshed on every save.
                    source.UpdateTime = target.UpdateTime = source.Id is null ? null : System.DateTime.UtcNow;
                    target.UpdateUserId = (source.UpdateUserId = source.Id is null ? null : _actingUserManager.Value.GetCurrentlyActingUserId());
                }
                else
                {
                    target.UpdateTime = source.UpdateTime;
                    target.UpdateUserId = source.UpdateUserId;
                }
            }

            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
        }

        #endregion

        #endregion
    }
}

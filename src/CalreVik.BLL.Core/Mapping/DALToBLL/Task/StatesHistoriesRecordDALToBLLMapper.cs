using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Tasks;
using CalreVik.DAL.Model;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Task
{
    /// <summary>
    /// Maps state history records between the stored and business shapes. Saving fills in creation
    /// and update audit fields on both objects, so the caller sees the values that were stored.
    /// </summary>
    public class StatesHistoriesRecordDALToBLLMapper : BaseMapper<StatesHistoriesRecord, StatesHistory>
    {
        #region Fields - Services

        private readonly System.Lazy<IActingUserManager> _actingUserManager;

        #endregion

        #region Constructors

        /// <summary>
        /// Create new instance of <see cref="StatesHistoriesRecordDALToBLLMapper" />.
        /// </summary>
        public StatesHistoriesRecordDALToBLLMapper()
        {
            // The acting user manager is resolved from the container on first use, so mapping
            // stored records to business objects never needs it.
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
        public override StatesHistory Map(StatesHistoriesRecord source)
        {
            StatesHistory target = new();

            MapToInstance(source, target);

            return target;
        }

        /// <summary>
        /// Map BLL type to DAL type.
        /// </summary>
        /// <param name="source">BLL instance</param>
        /// <returns>DAL instance</returns>
        public override StatesHistoriesRecord ReverseMap(StatesHistory source)
        {
            StatesHistoriesRecord target = new();

            ReverseMapToInstance(source, target);

            return target;
        }

        /// <summary>
        /// Map DAL type to BLL type to existing instance.
        /// </summary>
        /// <param name="source">DAL instance</param>
        /// <param name="target">Target BLL instance</param>
        public override void MapToInstance(StatesHistoriesRecord source, StatesHistory target)
        {
            target.Id = source.StateHistoryId;
            target.TaskId = source.TaskId;
            target.TaskStateId = source.TaskStateId;
            target.Comment = source.Comment;
            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.UpdateTime = source.UpdateTime;
            target.UpdateUserId = source.UpdateUserId;
        }

        /// <summary>
        /// Map BLL type to DAL type to existing instance.
        /// </summary>
        /// <param name="source">BLL instance</param>
        /// <param name="target">Target DAL instance</param>
        public override void ReverseMapToInstance(StatesHistory source, StatesHistoriesRecord target)
        {
            // A missing Id leaves the record key unset, which marks the record as new for the
            // store.
            if (source.Id.HasValue)
                target.StateHistoryId = source.Id.Value;

            // TaskId and TaskStateId must be set before saving; reading .Value throws
            // InvalidOperationException when either is null.
            target.TaskId = source.TaskId.Value;
            target.TaskStateId = source.TaskStateId.Value;

            target.Comment = source.Comment;

            // Creation time and user are kept when already set and filled only when missing. They
            // are written back to the source so a later save reuses the same values.
            source.CreationTime = target.CreationTime = source.CreationTime ?? System.DateTime.UtcNow;
            source.CreationUserId = target.CreationUserId = source.CreationUserId ?? (long?)_actingUserManager.Value.GetCurrentlyActingUserId();

            // An entry without an Id is treated as new and gets null update fields. An entry with
            // an Id gets the current UTC time and the acting user on every save, even if a value
            // was already there.
            source.UpdateTime = target.UpdateTime = source.Id is null ? null : System.DateTime.UtcNow;
            source.UpdateUserId = target.UpdateUserId = source.Id is null ? null : _actingUserManager.Value.GetCurrentlyActingUserId();
        }

        #endregion

        #endregion
    }
}

/*
 * Converts task assignments in both directions between the stored AssignmentRecord and the
 * business Assignment entity. Map and ReverseMap each create an empty target and hand it to the
 * matching ToInstance method, which does all the field copying. Reading copies every column as it
 * is. Writing also fills in a missing creation time and creating user on both objects, and it
 * looks up the acting user only when that is needed.
 */
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Tasks;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.DependencyInjection;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Task
{
    public class AssignmentRecordDALToBLLMapper : BaseMapper<AssignmentRecord, Assignment>
    {
        /// <summary>
        /// Resolved from DependencyLocator only when a reverse mapping first needs a creating user,
        /// so building the mapper does no container lookup.
        /// </summary>
        private readonly Lazy<IActingUserManager> _actingUserManager;

        public AssignmentRecordDALToBLLMapper()
        {
            _actingUserManager = new Lazy<IActingUserManager>(() => DependencyLocator.Container.Resolve<IActingUserManager>());
        }

        public override Assignment Map(AssignmentRecord source)
        {
            var target = new Assignment();

            MapToInstance(source, target);

            return target;
        }

        public override AssignmentRecord ReverseMap(Assignment source)
        {
            var target = new AssignmentRecord();

            ReverseMapToInstance(source, target);

            return target;
        }

        public override void MapToInstance(AssignmentRecord source, Assignment target)
        {
            target.Id = source.AssignmentId;
            target.TaskId = source.TaskId;
            target.UserId = source.UserId;
            target.RoleId = source.RoleId;
            target.Comment = source.Comment;

            target.CreationTime = source.CreationTime;
            target.CreationUserId = source.CreationUserId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
        }

        public override void ReverseMapToInstance(Assignment source, AssignmentRecord target)
        {
            // An entity with no Id leaves the record's key at its current value instead of
            // overwriting it.
            if (source.Id.HasValue)
            {
                target.AssignmentId = source.Id.Value;
            }

            // TaskId is required here, because Nullable.Value throws InvalidOperationException
            // when it is null.
            target.TaskId = source.TaskId!.Value;
            target.UserId = source.UserId;
            target.RoleId = source.RoleId;
            target.Comment = source.Comment;
            // Both sides get the same stamp, so after saving, the entity reports the creation time
            // and user that were written.
            source.CreationTime = target.CreationTime = source.CreationTime ?? DateTime.UtcNow;
            var userId = source.CreationUserId ?? _actingUserManager.Value.GetCurrentlyActingUserId(true);
            source.CreationUserId = userId;
            target.CreationUserId = userId;
            target.DeleteTime = source.DeleteTime;
            target.DeleteUserId = source.DeleteUserId;
        }
    }
}

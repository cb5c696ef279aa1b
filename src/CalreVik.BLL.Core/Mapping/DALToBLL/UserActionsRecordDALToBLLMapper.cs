/*
 * Converts user action records into UserAction entities and back by copying the user, event type,
 * object and event time field by field. Nothing is resolved through services and no timestamps are
 * generated, so EventTime must already be set by the caller.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL
{
    /// <summary>
    /// Mapper for DAL -> BLL conversion of <see cref="UserActionsRecord"/>
    /// </summary>
    public class UserActionsRecordDALToBLLMapper : BaseMapper<UserActionsRecord, UserAction>
    {
        /// <inheritdoc/>
        public override UserAction Map(UserActionsRecord source)
        {
            var target = new UserAction();
            MapToInstance(source, target);
            return target;
        }

        /// <inheritdoc/>
        public override UserActionsRecord ReverseMap(UserAction source)
        {
            var target = new UserActionsRecord();
            ReverseMapToInstance(source, target);
            return target;
        }

        /// <inheritdoc/>
        public override void MapToInstance(UserActionsRecord source, UserAction target)
        {
            // The record's key becomes the entity Id; the reverse path copies it back only when
            // present.
            target.Id = source.UserActionId;
            target.UserId = source.UserId;
            target.EventType = source.EventType;
            target.ObjectId = source.ObjectId;
            target.EventTime = source.EventTime;
        }

        /// <inheritdoc/>
        public override void ReverseMapToInstance(UserAction source, UserActionsRecord target)
        {
            // An action not yet saved has no Id, so the record's key stays at its default and the
            // data layer is left to fill it.
            if (source.Id.HasValue)
            {
                target.UserActionId = source.Id.Value;
            }

            target.UserId = source.UserId;
            target.EventType = source.EventType;
            target.ObjectId = source.ObjectId;
            target.EventTime = source.EventTime;
        }
    }
}

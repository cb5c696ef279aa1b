/*
 * Records one event by a user: the event type, the object type, the object's id kept as a string,
 * and when the event happened.
 */
using CalreVik.Framework.DAL.Types;
using System;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("UserActionsRecord Id={UserActionId}")]
    public class UserActionsRecord : IKeyedEntity
    {
        public long UserActionId { get; set; }
        public long UserId { get; set; }
        public string EventType { get; set; }
        public string ObjectType { get; set; }
        public string ObjectId { get; set; }
        /// <summary>
        /// EventTime is a non-nullable DateTime, so if it is never set it holds DateTime.MinValue.
        /// </summary>
        public DateTime EventTime { get; set; }

        public virtual UsersRecord Users { get; set; }

        #region IKeyedEntity method implementations

        public bool IsNew => EntityId.HasValue == false;

        public long? EntityId
        {
            get
            {
                // The record is unsaved while UserActionId is 0.
                if (UserActionId != 0)
                    return UserActionId;
                return null;
            }
        }

        #endregion IKeyedEntity method implementations
    }
}

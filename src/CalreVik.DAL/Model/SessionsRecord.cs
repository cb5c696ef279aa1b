/*
 * Records a session for one user: its creation time, a Duration as a TimeSpan, the last API use
 * time if any, and flags for API and extension usage. It also holds the action tracking entries
 * tied to it, a set that starts empty.
 */
using CalreVik.Framework.DAL.Types;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("SessionsRecord Id={SessionId}")]
    public class SessionsRecord : IKeyedEntity
    {
        public SessionsRecord()
        {
            ActionTracking = new HashSet<ActionTrackingRecord>();
        }

        public long SessionId { get; set; }
        public long UserId { get; set; }
        public string RoleIds { get; set; }
        public DateTime CreationTime { get; set; }
        public TimeSpan Duration { get; set; }
        /// <summary>
        /// LastApiUseTime is nullable, so a session with no recorded API use has no value here.
        /// </summary>
        public DateTime? LastApiUseTime { get; set; }
        public bool IsApiSession { get; set; }
        public bool ExtensionUsage { get; set; }

        public virtual UsersRecord Users { get; set; }
        public virtual ICollection<ActionTrackingRecord> ActionTracking { get; set; }

        public bool IsNew
        {
            get
            {
                return (EntityId == null);
            }
        }

        public long? EntityId
        {
            get { return SessionId == 0 ? (long?)null : SessionId; }
        }
    }
}

/*
 * Entity for one entry in a state history. It has a required StateId, optional links to a metadata
 * item, an association and an event trigger, a creation time with an optional creating user, and
 * an AutomaticTransition flag. It has no collections and so no constructor, and IsNew follows the
 * same zero-id rule as the other records.
 */
using CalreVik.Framework.DAL.Types;
using System;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("MetadataStatesHistoriesRecord Id={MetadataStatesHistoryId}")]
    public class MetadataStatesHistoriesRecord : IKeyedEntity
    {
        public long MetadataStatesHistoryId { get;  set; }
        public long StateId { get;  set; }
        public Nullable<long> MetadataId { get;  set; }
        public Nullable<long> AssociationId { get;  set; }
        public Nullable<long> EventTriggerId { get;  set; }
        public System.DateTime CreationTime { get;  set; }
        public Nullable<long> CreationUserId { get;  set; }
        /// <summary>
        /// A plain bool, so a new entry defaults to false unless it is set.
        /// </summary>
        public bool AutomaticTransition { get;  set; }
    
        public virtual AssociationsRecord Associations { get;  set; }
        public virtual UsersRecord Users { get;  set; }
        public virtual EventTriggersRecord EventTriggers { get;  set; }
        public virtual MetadataRecord Metadata { get;  set; }
        public virtual StatesRecord States { get;  set; }
        #region Interface implementations
        public bool IsNew
        {
            get { return !EntityId.HasValue; }
        }
        /// <summary>
        /// This entity have a singular id key
        /// </summary>
        public long? EntityId
        {
            get { return MetadataStatesHistoryId == default(long) ? null : (long?)MetadataStatesHistoryId; }
        }
    #endregion
    }
}

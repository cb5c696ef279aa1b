/*
 * Entity for one creation-origin lookup row: a name, a description, an optional display order, and
 * the EventTriggers that reference it. EntityId maps the unsaved id 0 to null, which makes IsNew
 * true. Any other id, such as 3, is returned as is, with IsNew false.
 */
using CalreVik.Framework.DAL.Types;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("MetadataCreationOriginsRecord Id={MetadataCreationOriginId}")]
    public class MetadataCreationOriginsRecord : IKeyedEntity
    {
        public MetadataCreationOriginsRecord()
        {
            // An empty set means a new record never exposes a null collection.
            this.EventTriggers = new HashSet<EventTriggersRecord>();
        }
    
        public long MetadataCreationOriginId { get;  set; }
        public string InternalName { get;  set; }
        public string InternalDescription { get;  set; }
        public Nullable<int> DisplayOrder { get;  set; }
    
        public virtual ICollection<EventTriggersRecord> EventTriggers { get;  set; }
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
            get { return MetadataCreationOriginId == default(long) ? null : (long?)MetadataCreationOriginId; }
        }
    #endregion
    }
}

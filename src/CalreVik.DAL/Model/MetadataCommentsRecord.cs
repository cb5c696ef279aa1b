/*
 * Entity for a comment on a metadata item or an association, with creation, update and delete
 * audit fields. It refers to its own type through MetadataCommentParentId, the single
 * MetadataComments2 navigation and the MetadataComments1 collection. A zero id means unsaved.
 */
using CalreVik.Framework.DAL.Types;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("MetadataCommentsRecord Id={MetadataCommentId}")]
    public class MetadataCommentsRecord : IKeyedEntity, ILogicalDeleteEntity
    {
        public MetadataCommentsRecord()
        {
            // Starts the self-referencing collection empty. Contexts from CalreVikContextProvider
            // don't auto-detect changes, so an addition to a tracked record needs DetectChanges
            // before SaveChanges.
            this.MetadataComments1 = new HashSet<MetadataCommentsRecord>();
        }
    
        public long MetadataCommentId { get;  set; }
        public Nullable<long> MetadataCommentParentId { get;  set; }
        public Nullable<long> MetadataId { get;  set; }
        public Nullable<long> AssociationId { get;  set; }
        public string Content { get;  set; }
        public System.DateTime CreationTime { get;  set; }
        public long CreationUserId { get;  set; }
        public Nullable<System.DateTime> UpdateTime { get;  set; }
        public Nullable<long> UpdateUserId { get;  set; }
        public Nullable<System.DateTime> DeleteTime { get;  set; }
        public Nullable<long> DeleteUserId { get;  set; }
        public Nullable<long> DeletionId { get;  set; }
    
        public virtual AssociationsRecord Associations { get;  set; }
        public virtual UsersRecord Users { get;  set; }
        /// <summary>
        /// Users, Users1 and Users3 are all UsersRecord. Nothing in this class ties each one to
        /// CreationUserId, UpdateUserId or DeleteUserId, so check the mapping before relying on
        /// one.
        /// </summary>
        public virtual UsersRecord Users1 { get;  set; }
        public virtual MetadataRecord Metadata { get;  set; }
        public virtual MetadataCommentsRecord MetadataComments2 { get;  set; }
        public virtual UsersRecord Users3 { get;  set; }
        public virtual DeletionsRecord Deletion { get;  set; }
        public virtual ICollection<MetadataCommentsRecord> MetadataComments1 { get;  set; }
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
            get { return MetadataCommentId == default(long) ? null : (long?)MetadataCommentId; }
        }
        #region Virtual Interface implementation
        /// <summary>
        /// The internal setter lets only code in this assembly assign it. Anywhere else it stays
        /// null unless that code has set it.
        /// </summary>
        public int? AnswersCount { get; internal set; }

        #endregion
    #endregion
    }
}

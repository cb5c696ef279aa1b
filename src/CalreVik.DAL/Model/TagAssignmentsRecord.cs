/*
 * Assigns a tag, by TagId, to targets given by the nullable MetadataId and AssociationId. It
 * records who created it and when, and carries deletion fields, including an optional DeletionId
 * linked to a deletion record.
 */
using System.Diagnostics;
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("TagAssignmentsRecord Id={TagAssignmentId}")]
    public class TagAssignmentsRecord : IKeyedEntity, ILogicalDeleteEntity
    {
        public long TagAssignmentId { get; set; }
        public long TagId { get; set; }
        /// <summary>
        /// Both target ids are nullable, so the type itself accepts an assignment with either, both
        /// or neither set.
        /// </summary>
        public long? MetadataId { get; set; }
        public long? AssociationId { get; set; }
        public System.DateTime CreationTime { get; set; }
        public long CreationUserId { get; set; }
        public System.DateTime? DeleteTime { get; set; }
        public long? DeleteUserId { get; set; }
        public long? DeletionId { get; set; }

        public virtual AssociationsRecord Associations { get; set; }
        public virtual UsersRecord Users { get; set; }
        public virtual UsersRecord Users1 { get; set; }
        public virtual MetadataRecord Metadata { get; set; }
        public virtual TagsRecord Tags { get; set; }
        public virtual DeletionsRecord Deletion { get; set; }

        public bool IsNew
        {
            get
            {
                return (EntityId == null);
            }
        }

        public long? EntityId
        {
            get { return TagAssignmentId == 0 ? (long?)null : TagAssignmentId; }
        }
    }
}

/*
 * Carries one 'UserComments' row under the contract name "UserComments". It holds optional links
 * to a parent, a metadata row and an association, the comment text, and review, creation, update
 * and deletion stamps. Every link and stamp is nullable, so any subset may be present.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;


namespace CalreVik.Contracts.DTO
{
    /// <summary>
    /// Represents the Data Contract DTO instance of table 'UserComments'.
    /// </summary>
    [DebuggerDisplay("UserCommentsDTO Id={Id}")]
    [DataContract(Name = "UserComments")]
    public class UserCommentsDTO
    {
        [DataMember]
        public Int64? Id { get; set; }
        /// <summary>
        /// MetadataCommentParentId is nullable, so a comment can be sent with no parent.
        /// </summary>
        [DataMember]
        public Int64? MetadataCommentParentId { get; set; }
        /// <summary>
        /// MetadataId and AssociationId are independent nullables. This class does not require
        /// either one.
        /// </summary>
        [DataMember]
        public Int64? MetadataId { get; set; }
        [DataMember]
        public Int64? AssociationId { get; set; }
        [DataMember]
        public String Content { get; set; }
        /// <summary>
        /// ReviewedTime and ReviewedUserId form a pair that is not kept in step here.
        /// </summary>
        [DataMember]
        public DateTime? ReviewedTime { get; set; }
        [DataMember]
        public Int64? ReviewedUserId { get; set; }
        [DataMember]
        public DateTime? CreationTime { get; set; }
        [DataMember]
        public Int64? CreationUserId { get; set; }
        [DataMember]
        public DateTime? UpdateTime { get; set; }
        [DataMember]
        public Int64? UpdateUserId { get; set; }
        [DataMember]
        public DateTime? DeleteTime { get; set; }
        [DataMember]
        public Int64? DeleteUserId { get; set; }
    }
}

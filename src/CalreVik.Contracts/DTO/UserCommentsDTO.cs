namespace CalreVik.Contracts.DTO;

using System;
using System.Diagnostics;
using System.Runtime.Serialization;

/// <summary>
/// UserComments
/// </summary>
[DebuggerDisplay("UserCommentsDTO Id={Id}")]
[DataContract(Name = "UserComments")]
public class UserCommentsDTO
{
    /// <summary>
    /// Unique identifier of the UserComments
    /// </summary>
    [DataMember]
    public Nullable<long> Id { get; set; }
    /// <summary>
    /// Gets or sets the MetadataCommentParentId property value
    /// </summary>
    [DataMember]
    public Nullable<long> MetadataCommentParentId { get; set; }
    /// <summary>
    /// Gets or sets the MetadataId property value
    /// </summary>
    [DataMember]
    public Nullable<long> MetadataId { get; set; }
    /// <summary>
    /// Gets or sets the AssociationId property value
    /// </summary>
    [DataMember]
    public Nullable<long> AssociationId { get; set; }
    /// <summary>
    /// Gets or sets the Content property value
    /// </summary>
    [DataMember]
    public string Content { get; set; }
    /// <summary>
    /// Gets or sets the CreationTime property value
    /// </summary>
    [DataMember]
    public Nullable<DateTime> CreationTime { get; set; }
    /// <summary>
    /// Gets or sets the CreationUserId property value
    /// </summary>
    [DataMember]
    public Nullable<long> CreationUserId { get; set; }
    /// <summary>
    /// Gets or sets the UpdateTime property value
    /// </summary>
    [DataMember]
    public Nullable<DateTime> UpdateTime { get; set; }
    /// <summary>
    /// Gets or sets the UpdateUserId property value
    /// </summary>
    [DataMember]
    public Nullable<long> UpdateUserId { get; set; }
    /// <summary>
    /// Gets or sets the DeleteTime property value
    /// </summary>
    [DataMember]
    public Nullable<DateTime> DeleteTime { get; set; }
    /// <summary>
    /// Gets or sets the DeleteUserId property value
    /// </summary>
    [DataMember]
    public Nullable<long> DeleteUserId { get; set; }
    /// <summary>
    /// Gets or sets the DeletionId property value
    /// </summary>
    [DataMember]
    public Nullable<long> DeletionId { get; set; }
}

/*
 * Describes a field category for transfer under the contract name FieldCategory: its name,
 * description, picture key, display order, several behaviour flags and creation and deletion audit
 * stamps.
 */
using CalreVik.Connectivity.Common;
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO
{

    [DataContract(Name = "FieldCategory")]
    [DebuggerDisplay("FieldCategoryDTO Id={Id}")]
    public class FieldCategoryDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public string InternalName { get; set; }
        /// <summary>
        /// The bool flags UserUpdatable, IsVisible, UserDeletable and Gather cannot be null; when
        /// absent from a payload they come back false.
        /// </summary>
        [DataMember]
        public bool UserUpdatable { get; set; }
        [DataMember]
        public string InternalDescription { get; set; }
        [DataMember]
        public bool IsVisible { get; set; }
        /// <summary>
        /// Nullable, so a category can be sent with no display order at all.
        /// </summary>
        [DataMember]
        public int? DisplayOrder { get; set; }
        [DataMember]
        public string PictureKey { get; set; }
        [DataMember]
        public bool UserDeletable { get; set; }
        [DataMember]
        public bool Gather { get; set; }
        [DataMember]
        public DateTime? CreationTime { get; set; }
        [DataMember]
        public long? CreationUserId { get; set; }
        [DataMember]
        public DateTime? DeleteTime { get; set; }
        [DataMember]
        public long? DeleteUserId { get; set; }
    }

}

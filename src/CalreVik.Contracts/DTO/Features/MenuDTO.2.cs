/*
 * Serializable menu-entry record exchanged through data contracts. It carries its menu type, an
 * optional parent menu, a display order and the Area, Controller and Action route fields.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Features
{
    /// <summary>
    /// The contract name "Menu" drops the DTO suffix, so renaming the class leaves the wire name
    /// unchanged. Renaming a property does change its serialized member name.
    /// </summary>
    [DebuggerDisplay("MenuDTO Id={Id}")]
    [DataContract(Name="Menu")]
    public class MenuDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public long MenuTypeId { get; set; }
        [DataMember]
        public long? ParentMenuId { get; set; }
        [DataMember]
        public string InternalName { get; set; }
        [DataMember]
        public string InternalDescription { get; set; }
        [DataMember]
        public int? DisplayOrder { get; set; }
        [DataMember]
        public string Area { get; set; }
        [DataMember]
        public string Controller { get; set; }
        [DataMember]
        public string Action { get; set; }
        [DataMember]
        public string Parameters { get; set; }
        [DataMember]
        public string PictureKey { get; set; }
        [DataMember]
        public bool Clickable { get; set; }
    }
}

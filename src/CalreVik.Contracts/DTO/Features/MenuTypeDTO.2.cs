/*
 * Serializable lookup record for a menu type, carrying an identifier, an internal name and
 * description, and an optional display order.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Features
{
    [DebuggerDisplay("MenuTypeDTO Id={Id}")]
    [DataContract(Name="MenuType")]
    public class MenuTypeDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public string InternalName { get; set; }
        [DataMember]
        public string InternalDescription { get; set; }
        [DataMember]
        public int? DisplayOrder { get; set; }
    }
}

/*
 * Pairs a menu id with a schedule technology id under the contract name ScheduleTechnologyMenu;
 * both ids are non-nullable, so an unset one is sent as 0.
 */
using CalreVik.Connectivity.Common;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO
{
    [DataContract(Name = "ScheduleTechnologyMenu")]
    [DebuggerDisplay("ScheduleTechnologyMenuDTO Id={Id}")]
    public class ScheduleTechnologyMenuDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public long MenuId { get; set; }
        [DataMember]
        public long ScheduleTechnologyId { get; set; }
    }

}

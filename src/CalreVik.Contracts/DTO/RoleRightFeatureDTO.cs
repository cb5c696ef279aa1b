/*
 * Pairs an application feature id with a role id under the contract name RoleRightFeature; both
 * are plain longs, so an unset one serializes as 0.
 */
using CalreVik.Connectivity.Common;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO
{
    [DataContract(Name = "RoleRightFeature")]
    [DebuggerDisplay("RoleRightFeatureDTO Id={Id}")]
    public class RoleRightFeatureDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public long ApplicationFeatureId { get; set; }
        [DataMember]
        public long RoleId { get; set; }
    }

}

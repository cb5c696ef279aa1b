using System;
using System.Diagnostics;
using System.Runtime.Serialization;


namespace CalreVik.Contracts.DTO
{
    /// <summary>
    /// Represents the Data Contract DTO instance of table 'RoleRightFeature'.
    /// </summary>
    [DebuggerDisplay("RoleRightFeatureDTO Id={Id}")]
    [DataContract(Name = "RoleRightFeature")]
    public class RoleRightFeatureDTO
    {
        /// <summary>
        /// Only Id is nullable. ApplicationFeatureId and RoleId carry 0 if unset.
        /// </summary>
        [DataMember]
        public Int64? Id { get; set; }
        [DataMember]
        public Int64 ApplicationFeatureId { get; set; }
        [DataMember]
        public Int64 RoleId { get; set; }
    }
}

/*
 * Serializable record of a complement text attached to a help entry through HelpId, with the time
 * and user id of its latest update.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Help
{
    [DebuggerDisplay("HelpComplementDTO Id={Id}")]
    [DataContract(Name="HelpComplement")]
    public class HelpComplementDTO
    {
        [DataMember]
        public long? Id { get; set; }
        /// <summary>
        /// Non-nullable, so a missing value deserializes as 0.
        /// </summary>
        [DataMember]
        public long HelpId { get; set; }
        [DataMember]
        public string DefaultComplement { get; set; }
        [DataMember]
        public DateTime? UpdateTime { get; set; }
        [DataMember]
        public long? UpdateUserId { get; set; }
    }
}

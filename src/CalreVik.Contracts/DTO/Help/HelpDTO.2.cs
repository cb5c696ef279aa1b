/*
 * Serializable help entry keyed by Area, Controller and Action strings. It carries its default
 * help text and the time and user id of its last update.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Help
{
    [DebuggerDisplay("HelpDTO Id={Id}")]
    [DataContract(Name="Help")]
    public class HelpDTO
    {
        /// <summary>
        /// Nullable, so a HelpDTO without an Id can still be serialized.
        /// </summary>
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public string Area { get; set; }
        [DataMember]
        public string Controller { get; set; }
        [DataMember]
        public string Action { get; set; }
        [DataMember]
        public string DefaultHelp { get; set; }
        [DataMember]
        public DateTime? UpdateTime { get; set; }
        [DataMember]
        public long? UpdateUserId { get; set; }
    }
}

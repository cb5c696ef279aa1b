/*
 * Carries one 'StatesHistory' row under the contract name "StatesHistory". It holds a task and
 * task-state link, a comment, and creation and update stamps, all optional.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;


namespace CalreVik.Contracts.DTO
{
    /// <summary>
    /// Represents the Data Contract DTO instance of table 'StatesHistory'.
    /// </summary>
    [DebuggerDisplay("StatesHistoryDTO Id={Id}")]
    [DataContract(Name = "StatesHistory")]
    public class StatesHistoryDTO
    {
        [DataMember]
        public Int64? Id { get; set; }
        /// <summary>
        /// TaskId and TaskStateId are nullable, so an entry can be sent without either link.
        /// </summary>
        [DataMember]
        public Int64? TaskId { get; set; }
        [DataMember]
        public Int64? TaskStateId { get; set; }
        [DataMember]
        public String Comment { get; set; }
        [DataMember]
        public DateTime? CreationTime { get; set; }
        [DataMember]
        public Int64? CreationUserId { get; set; }
        [DataMember]
        public DateTime? UpdateTime { get; set; }
        [DataMember]
        public Int64? UpdateUserId { get; set; }
    }
}

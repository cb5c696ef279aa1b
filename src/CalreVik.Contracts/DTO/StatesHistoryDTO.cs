/*
 * Records one history entry under the contract name StatesHistory: a task id, a task state id, a
 * free-text comment and creation and update audit stamps.
 */
using CalreVik.Connectivity.Common;
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO
{

    [DataContract(Name = "StatesHistory")]
    [DebuggerDisplay("StatesHistoryDTO Id={Id}")]
    public class StatesHistoryDTO
    {
        [DataMember]
        public long? Id { get; set; }
        /// <summary>
        /// TaskId and TaskStateId are nullable, so an entry can be sent without either.
        /// </summary>
        [DataMember]
        public long? TaskId { get; set; }
        [DataMember]
        public long? TaskStateId { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public DateTime? CreationTime { get; set; }
        [DataMember]
        public long? CreationUserId { get; set; }
        [DataMember]
        public DateTime? UpdateTime { get; set; }
        [DataMember]
        public long? UpdateUserId { get; set; }
    }

}

/*
 * Carries one 'UserAction' row under the default contract name "UserActionDTO". It records a user
 * id, an event type string, an object id string and a time.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;


namespace CalreVik.Contracts.DTO
{
    /// <summary>
    /// Represents the Data Contract DTO instance of table 'UserAction'.
    /// </summary>
    [DebuggerDisplay("UserActionDTO Id={Id}")]
    [DataContract]
    public class UserActionDTO
    {
        [DataMember]
        public Int64? Id { get; set; }
        [DataMember]
        public Int64 UserId { get; set; }
        [DataMember]
        public String EventType { get; set; }
        /// <summary>
        /// ObjectId is a String, not a numeric id, so it can hold any text.
        /// </summary>
        [DataMember]
        public String ObjectId { get; set; }
        /// <summary>
        /// EventTime is non-nullable, so an omitted time deserializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime EventTime { get; set; }
    }
}

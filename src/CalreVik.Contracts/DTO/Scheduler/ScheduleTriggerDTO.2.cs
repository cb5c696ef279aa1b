/*
 * Serializable trigger record pairing a frequency id with seven weekday flags and a ScheduleTime
 * TimeSpan.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Scheduler
{
    [DebuggerDisplay("ScheduleTriggerDTO Id={Id}")]
    [DataContract(Name="ScheduleTrigger")]
    public class ScheduleTriggerDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public long ScheduleFrequencyId { get; set; }
        /// <summary>
        /// Each weekday is its own bool, so any set of days, including none, can be expressed.
        /// Flags absent from incoming data deserialize as false.
        /// </summary>
        [DataMember]
        public bool Monday { get; set; }
        [DataMember]
        public bool Tuesday { get; set; }
        [DataMember]
        public bool Wednesday { get; set; }
        [DataMember]
        public bool Thursday { get; set; }
        [DataMember]
        public bool Friday { get; set; }
        [DataMember]
        public bool Saturday { get; set; }
        [DataMember]
        public bool Sunday { get; set; }
        [DataMember]
        public TimeSpan ScheduleTime { get; set; }
    }
}


using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Scheduler
{
    /// <summary>
    /// Schedule Trigger
    /// </summary>
    [DebuggerDisplay("ScheduleTriggerDTO Id={Id}")]
    [DataContract(Name = "ScheduleTrigger")]
    public class ScheduleTriggerDTO
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        [DataMember]
        public long? Id { get; set; }

        /// <summary>
        /// Gets or sets the schedule frequency identifier.
        /// </summary>
        /// <value>
        /// The schedule frequency identifier.
        /// </value>
        [DataMember]
        public long ScheduleFrequencyId { get; set; }

        /// <summary>
        /// Gets or sets the monday.
        /// </summary>
        /// <value>
        /// The monday.
        /// </value>
        [DataMember]
        public bool Monday { get; set; }

        /// <summary>
        /// Gets or sets the tuesday.
        /// </summary>
        /// <value>
        /// The tuesday.
        /// </value>
        [DataMember]
        public bool Tuesday { get; set; }

        /// <summary>
        /// Gets or sets the wednesday.
        /// </summary>
        /// <value>
        /// The wednesday.
        /// </value>
        [DataMember]
        public bool Wednesday { get; set; }

        /// <summary>
        /// Gets or sets the thursday.
        /// </summary>
        /// <value>
        /// The thursday.
        /// </value>
        [DataMember]
        public bool Thursday { get; set; }

        /// <summary>
        /// Gets or sets the friday.
        /// </summary>
        /// <value>
        /// The friday.
        /// </value>
        [DataMember]
        public bool Friday { get; set; }

        /// <summary>
        /// Gets or sets the saturday.
        /// </summary>
        /// <value>
        /// The saturday.
        /// </value>
        [DataMember]
        public bool Saturday { get; set; }

        /// <summary>
        /// Gets or sets the sunday.
        /// </summary>
        /// <value>
        /// The sunday.
        /// </value>
        [DataMember]
        public bool Sunday { get; set; }

        /// <summary>
        /// Gets or sets the schedule time.
        /// </summary>
        /// <value>
        /// The schedule time.
        /// </value>
        [DataMember]
        public TimeSpan ScheduleTime { get; set; }
    }
}

/*
 * Stores a trigger made of seven weekday flags, a ScheduleTime value and a ScheduleFrequencyId. It
 * is linked to its frequency record and to the schedules that point at it, and a zero key marks it
 * unsaved.
 */
using CalreVik.Framework.DAL.Types;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("ScheduleTriggersRecord Id={ScheduleTriggerId}")]
    public class ScheduleTriggersRecord : IKeyedEntity
    {
        public ScheduleTriggersRecord()
        {
            // Schedules starts empty rather than null, so schedules can be added to a new trigger
            // before it has a key.
            Schedules = new HashSet<SchedulesRecord>();
        }

        public long ScheduleTriggerId { get; set; }
        public long ScheduleFrequencyId { get; set; }
        public bool Monday { get; set; }

        public bool Tuesday { get; set; }

        public bool Wednesday { get; set; }

        public bool Thursday { get; set; }

        public bool Friday { get; set; }

        public bool Saturday { get; set; }

        public bool Sunday { get; set; }

        /// <summary>
        /// This is a TimeSpan, not a DateTime, so it carries no date part; for example 14:30 is
        /// held as 14 hours 30 minutes.
        /// </summary>
        public TimeSpan ScheduleTime { get; set; }

        public virtual ScheduleFrequenciesRecord ScheduleFrequencies { get; set; }
        public virtual ICollection<SchedulesRecord> Schedules { get; set; }


        public bool IsNew
        {
            get
            {
                return (EntityId == null);
            }
        }

        public long? EntityId
        {
            get { return ScheduleTriggerId == 0 ? (long?)null : ScheduleTriggerId; }
        }
    }
}

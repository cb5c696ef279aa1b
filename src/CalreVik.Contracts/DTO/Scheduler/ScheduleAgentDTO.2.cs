/*
 * Serializable schedule-agent record holding a name, description, Url, Port, Login and Password.
 * Every property is a DataMember, so all of them, Password included, go into the serialized form.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Scheduler
{
    [DebuggerDisplay("ScheduleAgentDTO Id={Id}")]
    [DataContract(Name="ScheduleAgent")]
    public class ScheduleAgentDTO
    {
        [DataMember]
        public long? Id { get; set; }
        [DataMember]
        public string InternalName { get; set; }
        [DataMember]
        public string InternalDescription { get; set; }
        [DataMember]
        public string Url { get; set; }
        [DataMember]
        public int Port { get; set; }
        [DataMember]
        public string Login { get; set; }
        [DataMember]
        public string Password { get; set; }
    }
}

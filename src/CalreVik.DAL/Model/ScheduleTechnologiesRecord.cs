/*
 * Holds one schedule technology record: its key, text fields, optional display order and optional
 * default agent id. It also has navigation links to an agent and to menu, schedule and connector
 * collections. The key also serves as the new-or-saved marker through EntityId and IsNew.
 */
using CalreVik.Framework.DAL.Types;
using System.Collections.Generic;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("ScheduleTechnologies Id={ScheduleTechnologyId}")]
    public class ScheduleTechnologiesRecord : IKeyedEntity
    {
        public ScheduleTechnologiesRecord()
        {
            // Menus and schedules start as empty sets, so callers can add to them at once.
            // ScheduleConnectors is not set here and stays null on a new instance until assigned.
            ScheduleTechnologyMenus = new HashSet<ScheduleTechnologyMenusRecord>();
            Schedules = new HashSet<SchedulesRecord>();
        }

        public long ScheduleTechnologyId { get; set; }
        public string InternalName { get; set; }
        public string JobInternalName { get; set; }
        public string CategoryInternalName { get; set; }
        public string InternalDescription { get; set; }
        public int? DisplayOrder { get; set; }
        public long? DefaultScheduleAgentId { get; set; }

        public virtual ScheduleAgentsRecord ScheduleAgents { get; set; }
        public virtual ICollection<ScheduleTechnologyMenusRecord> ScheduleTechnologyMenus { get; set; }
        public virtual ICollection<SchedulesRecord> Schedules { get; set; }
        public virtual ICollection<ScheduleConnectorRecord> ScheduleConnectors { get; set; }

        public bool IsNew
        {
            get
            {
                return (EntityId == null);
            }
        }

        public long? EntityId
        {
            get { return ScheduleTechnologyId == 0 ? (long?)null : ScheduleTechnologyId; }
        }
    }
}

/*
 * Two element kinds that can use a schedule agent, each with a localized description; Schedule,
 * value 0, is the default.
 */
using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.Front.BLL.Popin.ScheduleAgent;

public enum ElementTypeUsingScheduleAgentEnum
{
    [LocalizedDescription("EnumElementTypeUsingScheduleAgent", "scheduleUsingScheduleAgent")]
    Schedule,
    [LocalizedDescription("EnumElementTypeUsingScheduleAgent", "connectorUsingScheduleAgent")]
    Connector
}

/*
 * Builds one grid row for a schedule agent. It copies the agent's label, description, address and
 * port, and asks the connectivity API whether the agent answers. Load needs the client, so only
 * the constructor that takes one can run it.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Services.Connectivity.ApiClient;
using System.Net;

namespace CalreVik.Front.UI.Areas.Administration.Models.ConnectivityAgents;

public class ScheduleAgentsGridViewModel
{
private readonly IConnectivityApiClient _connectivityApiClient;

public ScheduleAgentsGridViewModel()
{
}

public ScheduleAgentsGridViewModel(IConnectivityApiClient connectivityApiClient)
{
_connectivityApiClient = connectivityApiClient;
}

public long Id { get; set; }

public string LabelName { get; set; }

public string LabelDescription { get; set; }

public string Url { get; set; }

public long Port { get; set; }

public bool State { get; set; }

public void Load(ScheduleAgent scheduleAgent)
{
// Id.Value throws if the agent has no id, so only agents that have an id can be shown here.
Id = scheduleAgent.Id.Value;
LabelName = scheduleAgent.GetLabel();
LabelDescription = scheduleAgent.GetDescription();
Url = scheduleAgent.Url;
Port = scheduleAgent.Port;
// Waits synchronously on the status call. State is true only when the call returns the text "OK".
State = _connectivityApiClient.CheckAgentStatus(scheduleAgent.Id).Result == HttpStatusCode.OK.ToString();
}
}

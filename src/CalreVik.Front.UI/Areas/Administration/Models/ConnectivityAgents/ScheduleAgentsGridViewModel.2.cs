/*
 * Grid row for a schedule agent. It is built with the connectivity client so that Load can add a
 * live status next to the copied id, label, description, URL and port.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Services.Connectivity.ApiClient;
using System.Net;

namespace CalreVik.Front.UI.Areas.Administration.Models.ConnectivityAgents
{
    public class ScheduleAgentsGridViewModel
    {
        /// <summary>
        /// Null when the parameterless constructor was used, and Load then fails at the status
        /// check.
        /// </summary>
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
        public string? LabelDescription { get; set; }
        public string Url { get; set; }
        public long Port { get; set; }
        public bool State { get; set; }

        public void Load(ScheduleAgent scheduleAgent)
        {
            // Value throws when the agent has no id, so only saved agents can be listed.
            Id = scheduleAgent.Id.Value;
            LabelName = scheduleAgent.GetLabel();
            LabelDescription = scheduleAgent.GetDescription();
            Url = scheduleAgent.Url;
            Port = scheduleAgent.Port;
            // Waits for the check to finish, and State is true only when the returned status text
            // equals "OK".
            State = _connectivityApiClient.CheckAgentStatus(scheduleAgent.Id).Result == HttpStatusCode.OK.ToString();

        }
    }
}

/*
 * Backs the create and edit form for a schedule agent. It holds the name, description, address and
 * port, with localized display names and required-field rules. IsNew is true while Id is unset.
 * Load copies an existing agent and asks the connectivity API for its live state.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Services.Connectivity.ApiClient;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using CalreVik.Front.BLL.MVC.Models;
using Microsoft.AspNetCore.Http;
using System.Net;

namespace CalreVik.Front.UI.Areas.Administration.Models.ConnectivityAgents
{
    public class ScheduleAgentActionViewModel : CalreVikViewModelBase
    {
        public ScheduleAgentActionViewModel(IHttpContextAccessor httpContextAccessor)
                : base(httpContextAccessor)
        {
        }

        public ScheduleAgentActionViewModel()
        {
        }

        public long? Id { get; set; }

        public bool IsNew => !Id.HasValue;

        [LocalizedDisplayName("Generic.Labels", "namePlaceHolder")]
        [LocalizedRequired("Generic.Errors", "FieldMandatory")]
        public string InternalName { get; set; }

        public string InternalDescription { get; set; }

        [LocalizedDisplayName("Generic.Labels", "Adress")]
        [LocalizedRequired("Generic.Errors", "FieldMandatory")]
        public string Adresse { get; set; }

        [LocalizedDisplayName("Generic.Labels", "port")]
        [LocalizedRequired("Generic.Errors", "FieldMandatory")]
        public int? Port { get; set; }

        public bool State { get; set; }
        public void Load(ScheduleAgent scheduleAgent, IConnectivityApiClient connectivityApiClient)
        {
            Id = scheduleAgent.Id;
            InternalName = scheduleAgent.GetLabel();
            InternalDescription = scheduleAgent.GetDescription();
            Adresse = scheduleAgent.Url;
            Port = scheduleAgent.Port;
            // Blocks on the async status call through Result. State is true only when the returned
            // text equals "OK", which is the name of HttpStatusCode.OK. If the call fails, Result
            // rethrows the error wrapped in an AggregateException.
            State = connectivityApiClient.CheckAgentStatus(scheduleAgent.Id).Result == HttpStatusCode.OK.ToString();
        }
    }
}

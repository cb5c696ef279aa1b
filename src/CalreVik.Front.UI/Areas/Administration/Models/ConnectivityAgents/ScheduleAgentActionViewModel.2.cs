/*
 * Create and edit form model for a schedule agent. Name, address and port carry localized
 * required-field validation. Load copies an agent entity into the form and asks the connectivity
 * API client whether the agent answers.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Services.Connectivity.ApiClient;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using CalreVik.Front.BLL.MVC.Models;
using System.Net;

namespace CalreVik.Front.UI.Areas.Administration.Models.ConnectivityAgents
{
    public class ScheduleAgentActionViewModel : CalreVikViewModelBase
    {
        public ScheduleAgentActionViewModel()
        {
        }

        public long? Id { get; set; }

        /// <summary>
        /// A null Id marks a form for an agent that has not been saved yet.
        /// </summary>
        public bool IsNew
        {
            get { return !Id.HasValue; }
        }

        [LocalizedDisplayName("Generic.Labels", "namePlaceHolder")]
        [LocalizedRequired("Generic.Errors", "FieldMandatory")]
        public string InternalName { get; set; }

        public string? InternalDescription { get; set; }

        [LocalizedDisplayName("Generic.Labels", "Adress")]
        [LocalizedRequired("Generic.Errors", "FieldMandatory")]
        public string Adresse { get; set; }

        [LocalizedDisplayName("Generic.Labels", "port")]
        [LocalizedRequired("Generic.Errors", "FieldMandatory")]
        public int? Port { get; set; }

        /// <summary>
        /// True only when the status check returned the text of HttpStatusCode.OK, "OK". Any other
        /// text gives false.
        /// </summary>
        public bool State { get; set; }

        public void Load(ScheduleAgent scheduleAgent, IConnectivityApiClient connectivityApiClient)
        {
            Id = scheduleAgent.Id;
            InternalName = scheduleAgent.GetLabel();
            InternalDescription = scheduleAgent.GetDescription();
            Adresse = scheduleAgent.Url;
            Port = scheduleAgent.Port;
            // Result waits for the asynchronous status check to finish. A faulted task throws
            // AggregateException here.
            State = connectivityApiClient.CheckAgentStatus(scheduleAgent.Id).Result == HttpStatusCode.OK.ToString();
        }
    }
}

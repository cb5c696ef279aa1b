using CalreVik.Contracts.Constants.Scheduler;
using System;

namespace CalreVik.Connectivity.Models.Cartography.Elements
{
    /// <summary>
    /// Liste des messages permettant de créer une task schedule
    /// </summary>
    [Serializable]
    public class GlobalConnectivityMessage
    {
        /// <summary>
        /// Parameterless constructor kept so serializers can build the message.
        /// </summary>
        public GlobalConnectivityMessage()
        {

        }
        public string ScheduleMessageKey { get; set; }
        public string ComplementMessage { get; set; }
        /// <summary>
        /// Outcome status tied to the scheduled task for this message.
        /// </summary>
        public ScheduleExecutionResultStatusEnum StatusMessage { get; set; }
    }
}

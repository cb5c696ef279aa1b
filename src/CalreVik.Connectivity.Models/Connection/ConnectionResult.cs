/*
 * Reports a connection test: IsConnectionOk starts false until it is set, and ReturnMessages
 * starts as an empty list so callers can add messages without a null check.
 */
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Contracts.Constants.Scheduler;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CalreVik.Connectivity.Models.Connection
{
    public class ConnectionResult : IConnectionResult
    {
        public ConnectionResult()
        {
            IsConnectionOk = false; 
            ReturnMessages = new List<GlobalConnectivityMessage>();
        }
        #region IConnectionResult Members
        [DataMember]
        public bool IsConnectionOk { get; set; }
        [DataMember]
        public List<GlobalConnectivityMessage> ReturnMessages { get; set; } 
        #endregion
    }
}

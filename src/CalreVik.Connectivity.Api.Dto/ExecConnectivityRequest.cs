namespace CalreVik.Connectivity.Api.Dto
{
    /// <summary>
    /// The target flow is named by TargetName, on top of the inherited parameters and filters.
    /// </summary>
    public class ExecConnectivityRequest: ConnectivityBaseRequest
    {
        /// <summary>
        /// Nom du flux à executer
        /// </summary>
        public string TargetName { get; set; }
    }
}

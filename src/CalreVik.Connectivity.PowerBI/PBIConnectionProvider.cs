/*
 * Carries the login settings for a Power BI server: application, tenant and credentials, or, when
 * OnPremise is set, a server name and virtual folder.
 */
namespace CalreVik.Connectivity.PowerBI
{
    /// <summary>
    /// Object for login in a PowerBI server
    /// </summary>
    public class PBIConnectionProvider
    {
        public string ApplicationId { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string TenantId { get; set; }
        public string ApplicationSecret { get; set; }
        public bool OnPremise { get; set; }
        public string ServerName { get; set; }
        public string VirtualFolder { get; set; }
    }
}

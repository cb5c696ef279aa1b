/*
 * Holds the string settings for reaching Power BI: application credentials, report and workspace
 * identifiers, the authority, resource, API and embed-URL values, and a user name and password. It
 * has no behaviour, and each value stays null until it is assigned.
 */
using System;

namespace CalreVik.Front.UI.Areas.Documentation.Models
{
    public class PowerBISettings
    {
        public string ApplicationId { get; set; }
        public string ApplicationSecret { get; set; }
        public string ReportId { get; set; }
        public string WorkspaceId { get; set; }
        public string AuthorityUrl { get; set; }
        public string ResourceUrl { get; set; }
        public string ApiUrl { get; set; }
        public string EmbedUrlBase { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}

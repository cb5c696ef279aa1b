/*
 * View model that carries what is needed to embed one Power BI report: the embed token and URL,
 * the report id and name, and the user name.
 */
using CalreVik.Front.BLL.MVC.Models;
using Microsoft.PowerBI.Api.V2.Models;

namespace CalreVik.Front.UI.Areas.Documentation.Models
{
    public class PowerBiEmbedConfigViewModel : CalreVikViewModelBase
    {
        public string Username { get; set; }
        public EmbedToken EmbedToken { get; set; }
        public string EmbedUrl { get; set; }
        public string Id { get; set; }
        public string ReportName { get; set; }
    }
}

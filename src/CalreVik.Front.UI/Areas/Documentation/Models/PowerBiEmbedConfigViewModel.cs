/*
 * Carries what a page needs to embed one Power BI report: an embed token, the embed URL, the
 * report id and name, a user name and a language. The constructor only hands the HTTP context
 * accessor to the shared view-model base.
 */
using CalreVik.Front.BLL.MVC.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.PowerBI.Api.Models;

namespace CalreVik.Front.UI.Areas.Documentation.Models
{
    public class PowerBiEmbedConfigViewModel : CalreVikViewModelBase
    {
        public PowerBiEmbedConfigViewModel(IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
        {
        }
        public string Username { get; set; }
        public EmbedToken EmbedToken { get; set; }
        public string EmbedUrl { get; set; }
        public string Id { get; set; }

        public string ReportName { get; set; }

        public string Language { get; set; }
    }
}

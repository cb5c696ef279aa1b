/*
 * Carries the title and detail of a connectivity API error for display. Load copies both from the
 * given error, which must not be null.
 */
using CalreVik.BLL.Services.Connectivity.ApiClient;

namespace CalreVik.Front.UI.Areas.Import.Models.Schedule
{
    public class DiscoverElementsErrorModel
    {
        public string ErrorTitle { get; set; }
        public string ErrorDetail { get; set; }

        public void Load(ConnectivityApiError connectivityApiError)
        {
            ErrorTitle = connectivityApiError.Title;
            ErrorDetail = connectivityApiError.Detail;
        }
    }
}

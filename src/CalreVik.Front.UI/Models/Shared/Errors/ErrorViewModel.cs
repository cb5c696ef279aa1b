/*
 * Data for error pages. RightErrorViewModel adds a navigation context and a return URL for rights
 * errors.
 */
namespace CalreVik.Front.UI.Models.Shared.Errors
{
    public class ErrorViewModel
    {
        public string Details { get; set; }
        public string RequestId { get; set; }

        /// <summary>
        /// ShowRequestId treats only null or empty as absent. The Authentication and
        /// NavigationContext checks also treat whitespace-only text as absent.
        /// </summary>
        public bool ShowRequestId => !string.IsNullOrEmpty(RequestId);
        public string Authentication { get; set; }
        public bool ShowAuthentication => !string.IsNullOrWhiteSpace(Authentication);
        public string ActiveMenuPath { get; set; }
        public string HomePageUrl { get; set; }
        public bool FromImpactAnalysis { get; set; }
    }

    public class RightErrorViewModel : ErrorViewModel
    {
        public string NavigationContext { get; set; }
        public bool ShowNavigationContext => !string.IsNullOrWhiteSpace(NavigationContext);

        public string ReturnUrl { get; set; }
    }
}

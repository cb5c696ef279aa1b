/*
 * Holds the acting user's name and a welcome picture path for the dashboard greeting.
 */
namespace CalreVik.Front.UI.Areas.Dashboard.Models
{
    public class DashboardWelcomeMessageModel
    {
        public DashboardWelcomeMessageModel()
        {
        }

        public string ActingUserName { get; set; }
        public string WelcomePicturePath { get; set; }
    }
}

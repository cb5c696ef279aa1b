
/*
 * Plain data holder that the welcome action fills and the welcome partial view displays.
 */
namespace CalreVik.Front.UI.Models.Welcome
{
    public class WelcomeMessageModel
    {
        public WelcomeMessageModel()
        {
        }

        public string WelcomePicturePath { get; set; }

        public string WelcomeMessageHeader { get; set; }

        public string WelcomeMessage { get; set; }
    }
}

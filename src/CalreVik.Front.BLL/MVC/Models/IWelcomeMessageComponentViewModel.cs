using CalreVik.Contracts.Constants.Welcome;

namespace CalreVik.Front.BLL.MVC.Models
{
    /// <summary>
    /// Represent a component on a page (usually modal) to display welcoming message to connected user
    /// </summary>
    public interface IWelcomeMessageComponentViewModel
    {
        /// <summary>
        /// Picture, header and text of the welcome message, plus the context it appears in.
        /// </summary>
        string WelcomePicturePath { get; set; }
        string WelcomeMessageHeader { get; set; }
        string WelcomeMessage { get; set; }
        WelcomeMessageContextEnum WelcomeMessageContext { get; set; }
        bool DisplayingWelcomeMessage { get; set; }
    }
}

/*
 * Contract for the welcome picture and message, kept separately for each WelcomeMessageContextEnum
 * context and extending IPictureBase. The picture is read, saved as a path, and resolved to a
 * destination path from a picture name. The message is read and saved for each language, and
 * saving it returns a TranslationLabelResult.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Services.Globalization;
using CalreVik.Contracts.Constants.Welcome;
using CalreVik.Front.BLL.Pictures;

namespace CalreVik.Front.BLL.Welcome
{
    public interface IWelcomeService : IPictureBase
    {
        string GetActualWelcomePicture(WelcomeMessageContextEnum welcomeMessageContext);

        void SaveWelcomePicturePath(string path, WelcomeMessageContextEnum welcomeMessageContext);
        string GetWelcomePictureDestinationPath(string pictureName);

        string GetActualWelcomeMessage(ILanguage language, WelcomeMessageContextEnum welcomeMessageContext);

        TranslationLabelResult SaveWelcomeMessage(string message, IUserInfos user, ILanguage language, WelcomeMessageContextEnum welcomeMessageContext);
    }
}

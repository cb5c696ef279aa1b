/*
 * Builds the welcome banner for a dashboard or marketplace page on top of the base view model,
 * whose constructor first loads the left menu collapse state from session. The picture comes from
 * the welcome service for the given context; the header is a translated format filled with the
 * user's first name and the body a translated label, both from the
 * UI.Administration.CustomInterface group.
 */
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.Constants.Welcome;
using CalreVik.Front.BLL.Welcome;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.BLL.MVC.Models
{
    public class WelcomeMessageViewModel : CalreVikViewModelBase, IWelcomeMessageComponentViewModel
    {
        public string WelcomePicturePath { get; set; }
        public string WelcomeMessageHeader { get; set; }
        public string WelcomeMessage { get; set; }
        public WelcomeMessageContextEnum WelcomeMessageContext { get; set; }
        public bool DisplayingWelcomeMessage { get; set; }

        public WelcomeMessageViewModel(IHttpContextAccessor httpContextAccessor, IWelcomeService welcomeService, IUITranslationProvider uITranslationProvider, string userFirstName, WelcomeMessageContextEnum welcomeMessageContext) : base(httpContextAccessor)
        {
            LoadWelcomeMessage(welcomeService, uITranslationProvider, userFirstName, welcomeMessageContext);
        }

        private void LoadWelcomeMessage(IWelcomeService welcomeService, IUITranslationProvider uITranslationProvider, string userFirstName, WelcomeMessageContextEnum welcomeMessageContext)
        {
            // Every context other than Dashboard falls back to the marketplace header and
            // content keys.
            var welcomeMessageHeaderKey = welcomeMessageContext == WelcomeMessageContextEnum.Dashboard ? 
                "welcomeMessageDefaultHeader" :
                "marketplaceWelcomeMessageDefaultHeader";

            var welcomeMessageContentKey = welcomeMessageContext == WelcomeMessageContextEnum.Dashboard ?
                "welcomeMessageContent" :
                "marketplaceWelcomeMessageContent";


            // The context is passed through unchanged, so the choice of picture per context is
            // left to the welcome service.
            WelcomePicturePath = welcomeService.GetActualWelcomePicture(welcomeMessageContext);
            WelcomeMessageContext = welcomeMessageContext;

            // Set to true for every context once the constructor has run.
            DisplayingWelcomeMessage = true;
            WelcomeMessageHeader = uITranslationProvider.GetLabelFormat("UI.Administration.CustomInterface", welcomeMessageHeaderKey, userFirstName);
            WelcomeMessage = uITranslationProvider.GetLabel("UI.Administration.CustomInterface", welcomeMessageContentKey);
        }
    }
}

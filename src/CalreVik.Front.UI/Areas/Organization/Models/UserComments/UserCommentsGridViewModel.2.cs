/*
 * Builds one row of a user comments grid. The constructor stores the services and sets the tag
 * transformation manager's context to readable mode with the current user's rights, and Load then
 * converts content with that manager. Load copies the ids and turns the content into shortened
 * plain display text. It also builds creation and update blocks from the user and the time of each
 * operation.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.UserComments;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.Abstractions.UserComments;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.Front.BLL.Tools;
using CalreVik.Front.UI.Areas.Common.Models;
using CalreVik.Framework.Helpers;

namespace CalreVik.Front.UI.Areas.Organization.Models.UserComments
{
    public class UserCommentsGridViewModel : UserCommentBase
    {
        private readonly IUITranslationProvider _translationProvider;
        private readonly IUserService _userService;
        private readonly ITagTransformationManager _tagTransformationManager;

        public string MainLabelMetadataInstance;
        public string MetadataType;

        public UserCommentOperationViewModel CreationInformation { get; set; }
        public UserCommentOperationViewModel UpdateInformation { get; set; }
        public bool IsValid { get; set; }
        public bool AllowEdition { get; set; }

        public void Load(UserComment userComment, INavigationContextManager navigationContext)
        {
            Id = userComment.Id;
            MetadataInstanceId = userComment.MetadataId;
            AssociationId = userComment.AssociationId;
            ParentId = userComment.MetadataCommentParentId;
            // The order matters. Tags are first transformed for display, then HTML is removed,
            // then the plain text is cut with the 200 limit, so markup does not count toward the
            // cut.
            Content = _tagTransformationManager
                          .ToClientValue(userComment.Content, DataUsageEnum.ClientDisplaying)
                          .CleanHTMLTags()
                          .SafeCutAndEllipsis(200);
            // A comment counts as valid once it has a review time.
            IsValid = userComment.ReviewedTime != null;
            // Only the comment's creator, as given by the navigation context's user id, may edit
            // it.
            AllowEdition = userComment.CreationUserId == navigationContext.UserId;
            CreationInformation = new UserCommentOperationViewModel(
                new DateTimeFormattingTools(_translationProvider));
            // When the comment has no creation user, null is passed to Load instead of calling the
            // service, and the update block below does the same.
            var user = userComment.CreationUserId == null
                ? null
                : _userService.GetById(userComment.CreationUserId.Value);
            CreationInformation.Load(user, userComment.CreationTime);
            UpdateInformation = new UserCommentOperationViewModel(new DateTimeFormattingTools(_translationProvider));
            var user2 = userComment.UpdateUserId == null ? null : _userService.GetById(userComment.UpdateUserId.Value);
            UpdateInformation.Load(user2, userComment.UpdateTime);
        }

        public UserCommentsGridViewModel(IUITranslationProvider translationProvider, IUserService userService,
            ITagTransformationManager tagTransformationManager,
            INavigationRightsCache navigationRightsCache, INavigationContextManager navigationContextManager)
        {
            _translationProvider = translationProvider;
            _userService = userService;
            _tagTransformationManager = tagTransformationManager;
            _tagTransformationManager.SetContext(MetadataConsultationModes.Readable,
                new UserRights(navigationRightsCache),
                navigationContextManager.User);
        }
    }
}

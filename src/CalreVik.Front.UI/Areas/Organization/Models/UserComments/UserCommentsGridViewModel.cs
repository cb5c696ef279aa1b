/*
 * Builds one grid row for a user comment. The constructor stores the services and calls SetContext
 * on the tag transformation manager before any Load can run. That call uses Portal mode, rights
 * built from the navigation rights cache, and the navigation context's user. Load copies the
 * comment's keys and produces a plain-text preview of the content. It grants editing only to the
 * author. It then looks up the creating and updating users to fill their operation details and the
 * creator's picture.
 */
using CalreVik.Front.UI.Areas.Common.Models;
using CalreVik.Front.BLL.MVC.Models;
using System.ComponentModel.DataAnnotations;
using CalreVik.Framework.Helpers;
using CalreVik.BLL.Core.Entities.UserComments;
using CalreVik.BLL.Core.Entities.Users;
using static System.Net.Mime.MediaTypeNames;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Abstractions.UserComments;
using CalreVik.Front.BLL.Security.UserManagement.UserPicture;
using System.Collections.Generic;
using CalreVik.Front.BLL.Security.UserManagement;
using Kendo.Mvc.Extensions;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.UI.Areas.Organization.Models.UserComments
{
    public class UserCommentsGridViewModel : UserCommentBase
    {
        private readonly IUITranslationProvider _translationProvider;
        private readonly IUserService _userService;        
        private readonly ITagTransformationManager _tagTransformationManager;
        private readonly IUserPictureService _userPictureService;

        public UserCommentOperationViewModel CreationInformation { get; set; }

        public UserPictureGridViewModel CreateUser { get; set; }

        public UserCommentOperationViewModel UpdateInformation { get; set; }

        public string MainLabelMetadataInstance;

        public string MetadataType;

        public bool AllowEdition { get; set; }

        public UserCommentsGridViewModel(IUITranslationProvider translationProvider, IUserService userService, 
            ITagTransformationManager tagTransformationManager, INavigationRightsCache navigationRightsCache,
            INavigationContextManager navigationContextManager, IUserPictureService userPictureService)
        {
            _translationProvider = translationProvider;
            _userService = userService;
            _userPictureService = userPictureService;
            _tagTransformationManager = tagTransformationManager;
            // SetContext runs once per instance, so every Load on this instance converts content
            // with the same consultation mode, rights and user.
            _tagTransformationManager.SetContext(CalreVik.BLL.Services.NavigationUrl.MetadataConsultationModes.Portal, new UserRights(navigationRightsCache), navigationContextManager.User);
        }

        public void Load(UserComment userComment, INavigationContextManager navigationContext)
        {
            Id = userComment.Id;
            MetadataInstanceId = userComment.MetadataId;
            AssociationId = userComment.AssociationId;
            ParentId = userComment.MetadataCommentParentId;
            // Content is converted for rendering, its HTML tags are stripped, and the result is
            // passed to SafeCutAndEllipsis with 200 and true to give the grid's text preview.
            Content = _tagTransformationManager.ToClientValue(userComment.Content!, DataUsageEnum.ForRendering).CleanHTMLTags().SafeCutAndEllipsis(200, true)!;
            // AllowEdition is true only when the comment's CreationUserId equals the current
            // navigation user id.
            AllowEdition = userComment.CreationUserId == navigationContext.UserId;

            CreationInformation = new UserCommentOperationViewModel();
            // When CreationUserId is null, no lookup happens. A null user is then passed on,
            // through the null-forgiving operator, to CreationInformation.Load and to the picture
            // model.
            var user = userComment.CreationUserId == null ? null : _userService.GetById(userComment.CreationUserId.Value)!;
            CreationInformation.Load(user!, userComment.CreationTime);
            CreateUser = new UserPictureGridViewModel(user!, UserPicturePredefinedFormats.Medium, _userPictureService);
            

            UpdateInformation = new UserCommentOperationViewModel();
            // The user variable is reused for the updater with the same null rule. Only
            // UpdateInformation receives this second user.
            user = userComment.UpdateUserId == null ? null : _userService.GetById(userComment.UpdateUserId.Value)!;
            UpdateInformation.Load(user!, userComment.UpdateTime);            
        }
    }
}

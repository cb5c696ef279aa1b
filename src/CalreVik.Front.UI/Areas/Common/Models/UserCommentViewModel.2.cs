/*
 * Builds the view data for one user comment from services injected through either constructor.
 * SetContext sets up the tag transformation manager that Load later uses to convert the comment
 * content. Load fills the content in reading and editing forms, the creation, update and review
 * details, and the commented item's label, state and icon. It also copies the user's comment
 * rights. The shorter constructor leaves the metadata services null, and Load then skips the
 * metadata details.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.UserComments;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.Abstractions.UserComments;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.UserComments;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.BLL.Tools;
using CalreVik.Front.UI.Areas.Administration.Models.Workflows;

namespace CalreVik.Front.UI.Areas.Common.Models
{
    public class UserCommentViewModel : IUserCommentElementModel
    {
        /// <summary>
        /// This field and the picture service are set only by the longer constructor; Load skips
        /// the whole metadata block while this is null.
        /// </summary>
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IMetadataTypePictureService _metadataTypePictureService;
        private readonly IUITranslationProvider _translationProvider;
        private readonly IUserService _userService;
        private readonly ITagTransformationManager _tagTransformationManager;
        private readonly IActiveUserRightsProvider _activeUserRightsProvider;
        private readonly IDataTypeService _dataTypeService;

        /// <summary>
        /// Created in the constructor so that Load can call its Load without a null check; Load
        /// fills it last.
        /// </summary>
        public UserCommentRightViewModel UserCommentRight;
        public string CreateUserAvatar;
        public bool HaveResponse;
        public bool UsedByHistory;

        public UserCommentViewModel(IUITranslationProvider translationProvider, IUserService userService, ITagTransformationManager tagTransformationManager, IActiveUserRightsProvider activeUserRightsProvider, IDataTypeService dataTypeService)
        {
            _translationProvider = translationProvider;
            _userService = userService;
            _tagTransformationManager = tagTransformationManager;
            _activeUserRightsProvider = activeUserRightsProvider;
            _dataTypeService = dataTypeService;
            UserCommentRight = new UserCommentRightViewModel();
        }

        /// <summary>
        /// Adds the metadata services so that Load can resolve the commented item's label, state
        /// and icon; without them those fields stay unset.
        /// </summary>
        public UserCommentViewModel(IUITranslationProvider translationProvider, IUserService userService, ITagTransformationManager tagTransformationManager, IActiveUserRightsProvider activeUserRightsProvider, IMetadataInstanceService metadataInstanceService, IMetadataTypePictureService metadataTypePictureService, IDataTypeService dataTypeService)
            : this(translationProvider, userService, tagTransformationManager, activeUserRightsProvider, dataTypeService)
        {
            _metadataInstanceService = metadataInstanceService;
            _metadataTypePictureService = metadataTypePictureService;
        }

        /// <summary>
        /// Puts the tag transformation manager in consultation mode with the active user's
        /// navigation rights and identity; Load does not call it, so the caller decides when it
        /// runs.
        /// </summary>
        public void SetContext()
        {
            _tagTransformationManager.SetContext(MetadataConsultationModes.Consultation, new UserRights(_activeUserRightsProvider.GetNavigationRights(false)), _activeUserRightsProvider.GetActiveUser());
        }

        public long? Id { get; set; }

        public string Content { get; set; }

        public string ContentForEditing { get; set; }

        public bool IsValid { get; set; }

        public long? MetadataId { get; set; }

        public bool UseStyleKey { get; set; }

        public string TypeIcon { get; set; }

        public StateViewModel State { get; set; }

        public string MetadataLabel { get; set; }

        public bool RedirectMetadata { get; set; }

        public string MetadataTypeLabel { get; set; }

        public string RedirectUrl { get; set; }

        public bool IsNew { get; }

        public long? MetadataCommentParentId { get; set; }

        public UserCommentOperationViewModel CreationInformation { get; set; }

        public UserCommentOperationViewModel UpdateInformation { get; set; }

        /// <summary>
        /// Derived rather than stored: it becomes true only when Load saw an update user id and
        /// built UpdateInformation.
        /// </summary>
        public bool IsUpdate { get => UpdateInformation != null; }

        public UserCommentOperationViewModel ReviewInformation { get; set; }

        public int CountResponse { get; set; }

        /// <summary>
        /// Content is converted for the requested usage, while ContentForEditing is always
        /// converted for editing. Creation details are always built, but update and review details
        /// only when their user id is set. Passing a metadataInstance spares a lookup by id.
        /// </summary>
        public void Load(UserComment userComment, UserCommentsRight userCommentsRight, MetadataInstance metadataInstance, DataUsageEnum usageForReading)
        {
            Id = userComment.Id;
            // Only reading output gets the RichMultilineText data type; for any other usage the
            // converter receives null.
            DataType richTextDataType = usageForReading == DataUsageEnum.Reading ? _dataTypeService.GetByName("RichMultilineText") : null;
            Content = _tagTransformationManager.ToClientValue(userComment.Content, usageForReading, richTextDataType);
            // Kept separate from Content so that an edit form gets the editing form of the text
            // even when Content holds the reading form.
            ContentForEditing = _tagTransformationManager.ToClientValue(userComment.Content, DataUsageEnum.Editing, null);
            MetadataCommentParentId = userComment.MetadataCommentParentId;
            // Each operation gets its own formatting tools, all built on the same translation
            // provider.
            CreationInformation = new UserCommentOperationViewModel(new DateTimeFormattingTools(_translationProvider));
            // A comment counts as valid as soon as it has a review time, whether or not a reviewer
            // id is recorded.
            IsValid = userComment.ReviewedTime.HasValue;
            // A missing creator id yields a null user, so the creation name stays empty but the
            // elapsed time is still computed.
            CreationInformation.Load(GetUser(userComment.CreationUserId), userComment.CreationTime);

            if (userComment.MetadataId.HasValue)
            {
                MetadataId = userComment.MetadataId;
                if (_metadataInstanceService != null)
                {
                    // A caller that already holds the instance passes it in; otherwise it is
                    // fetched by the comment's metadata id.
                    if (metadataInstance == null)
                        metadataInstance = _metadataInstanceService.GetById(userComment.MetadataId.Value, false, false);
                    MetadataLabel = metadataInstance.GetMainLabel(null);
                    if (metadataInstance.State != null)
                    {
                        State = new StateViewModel();
                        State.Load(metadataInstance.State);
                    }
                    // A picture key takes precedence. For example, a type with no PictureKey gets
                    // UseStyleKey true and TypeIcon set to its StyleKey, so the view renders a
                    // style instead of a picture.
                    if (metadataInstance.MetadataType.PictureKey != null)
                    {
                        TypeIcon = _metadataTypePictureService.GetPictureFor(metadataInstance.MetadataType);
                    }
                    else
                    {
                        UseStyleKey = true;
                        TypeIcon = metadataInstance.MetadataType.StyleKey;
                    }
                    MetadataTypeLabel = metadataInstance.MetadataType.GetLabel();
                }
            }

            // Update details exist only when an update user is recorded, which also makes IsUpdate
            // true.
            if (userComment.UpdateUserId.HasValue)
            {
                UpdateInformation = new UserCommentOperationViewModel(new DateTimeFormattingTools(_translationProvider));
                UpdateInformation.Load(GetUser(userComment.UpdateUserId), userComment.UpdateTime);
            }

            // Review details follow the same rule; IsValid, however, depends on ReviewedTime and
            // not on this id.
            if (userComment.ReviewedUserId.HasValue)
            {
                ReviewInformation = new UserCommentOperationViewModel(new DateTimeFormattingTools(_translationProvider));
                ReviewInformation.Load(GetUser(userComment.ReviewedUserId), userComment.ReviewedTime);
            }

            UserCommentRight.Load(userCommentsRight);
        }

        /// <summary>
        /// Returns null for a missing id instead of querying, and
        /// UserCommentOperationViewModel.Load treats a null user as having no name.
        /// </summary>
        private User GetUser(long? userId)
        {
            return userId.HasValue ? _userService.GetById(userId.Value, false, false) : null;
        }
    }
}

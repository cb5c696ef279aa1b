/*
 * Builds the display model for one user comment, with a Responses list for its replies. SetContext
 * passes portal mode, the active user's navigation rights and the active user to the tag
 * transformation manager. Load relies on that manager to turn the stored content into a reading
 * form and an editor form. Load also resolves creator and updater into
 * UserCommentOperationViewModel instances. When the model was built with the metadata services,
 * Load fills label, state, icon and type label from the linked metadata instance. Permissions are
 * copied into UserCommentRight last.
 */
using Kendo.Mvc.Export;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.UserComments;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Utilities;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.Abstractions.UserComments;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.UserComments;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.UI.Areas.Administration.Models.Workflows;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Common.Models
{
    public class UserCommentViewModel : IUserCommentElementModel
    {
        public long? Id { get; set; }

        public string Content { get; set; }

        public string ContentForEditing { get; set; }

        public long? MetadataId { get; set; }

        public bool HideActionButtons { get; set; }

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

        public UserPictureGridViewModel CreateUser { get; set; }

        public UserCommentOperationViewModel UpdateInformation { get; set; }

        /// <summary>
        /// Within this class, UpdateInformation is assigned only in Load, and only when the comment
        /// has an UpdateUserId, so this flag marks edited comments.
        /// </summary>
        public bool IsUpdate => UpdateInformation != null;

        public int CountResponse { get; set; }

        /// <summary>
        /// The constructor creates this object, so Load can call UserCommentRight.Load without a
        /// null check.
        /// </summary>
        public UserCommentRightViewModel UserCommentRight;

        /// <summary>
        /// These two services are set only by the seven-argument constructor. With the
        /// five-argument one they stay null, and Load skips the whole metadata block.
        /// </summary>
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IMetadataTypePictureService _metadataTypePictureService;
        private readonly IUITranslationProvider _translationProvider;
        private readonly IUserService _userService;
        private readonly ITagTransformationManager _tagTransformationManager;
        private readonly IActiveUserRightsProvider _activeUserRightsProvider;
        private readonly IDataTypeService _dataTypeService;

        public string LastDateTimeActionFormatted
        {
            get
            {
                // Prefers the update date and falls back to the creation date when there is no
                // update information or its date is empty. Example: for a comment that was never
                // edited, UpdateInformation is null, so the creation date is shown.
                if (string.IsNullOrEmpty(UpdateInformation?.LastActionDateTimeFormatted))
                {
                    return CreationInformation.LastActionDateTimeFormatted;
                }

                return UpdateInformation.LastActionDateTimeFormatted;
            }
        }

        public UserCommentViewModel(IUITranslationProvider translationProvider, IUserService userService,ITagTransformationManager tagTransformationManager, IActiveUserRightsProvider activeUserRightsProvider, IDataTypeService dataTypeService)
        {
            _translationProvider = translationProvider;
            _userService = userService;
            _tagTransformationManager = tagTransformationManager;
            _activeUserRightsProvider = activeUserRightsProvider;
            _dataTypeService = dataTypeService;
            UserCommentRight = new UserCommentRightViewModel();
        }
        
        /// <summary>
        /// Runs the five-argument constructor first, then adds the services Load needs to describe
        /// the linked metadata instance.
        /// </summary>
        public UserCommentViewModel(IUITranslationProvider translationProvider, IUserService userService,ITagTransformationManager tagTransformationManager, IActiveUserRightsProvider activeUserRightsProvider, IMetadataInstanceService metadataInstanceService, IMetadataTypePictureService metadataTypePictureService, IDataTypeService dataTypeService) 
            : this(translationProvider, userService, tagTransformationManager, activeUserRightsProvider, dataTypeService)
        {
            _metadataInstanceService = metadataInstanceService;
            _metadataTypePictureService = metadataTypePictureService;
        }
        
        public void SetContext()
        {
            _tagTransformationManager.SetContext(MetadataConsultationModes.Portal, new UserRights(_activeUserRightsProvider.GetNavigationRights(false)), _activeUserRightsProvider.GetActiveUser());
        }

        /// <summary>
        /// Starts empty, and Load does not fill it.
        /// </summary>
        public List<UserCommentViewModel> Responses = new List<UserCommentViewModel>();

        public bool HaveResponse;
        
        public bool UsedByHistory;
        
        public void Load(UserComment userComment, UserCommentsRight userCommentsRight, MetadataInstance metadataInstance, DataUsageEnum usageForReading)
        {
            this.Id = userComment.Id;
            // Only rendering looks up the RichMultilineText data type. Every other usage passes
            // null.
            DataType richMultilineText = usageForReading == DataUsageEnum.ForRendering ? _dataTypeService.GetByName("RichMultilineText") : null;
            this.Content = _tagTransformationManager.ToClientValue(userComment.Content, usageForReading, richMultilineText);
            // The editable text is always converted for editor use, whatever usageForReading is.
            this.ContentForEditing = _tagTransformationManager.ToClientValue(userComment.Content, DataUsageEnum.ForEditor);

            this.MetadataCommentParentId = userComment.MetadataCommentParentId;
            this.CreationInformation = new UserCommentOperationViewModel();
            // A missing CreationUserId gives a null user. UserCommentOperationViewModel.Load then
            // leaves UserFullName unset but still stores the creation time.
            User creationUser = userComment.CreationUserId.HasValue ? _userService.GetById((long) userComment.CreationUserId) : null;
            this.CreationInformation.Load(creationUser, userComment.CreationTime);

            if (userComment.MetadataId.HasValue)
            {
                this.MetadataId = userComment.MetadataId;
                if (this._metadataInstanceService != null)
                {
                    // Uses the instance the caller passed when there is one, which saves a service
                    // lookup. Otherwise it loads the instance by MetadataId.
                    metadataInstance = metadataInstance == null ? _metadataInstanceService.GetById(userComment.MetadataId.Value) : metadataInstance;
                    this.MetadataLabel = metadataInstance.GetMainLabel();
                    if (metadataInstance.State != null)
                    {
                        State = new StateViewModel();
                        State.Load(metadataInstance.State);
                    }

                    // A type with a PictureKey gets an image from the picture service. Otherwise
                    // UseStyleKey tells the view that TypeIcon holds the type's style key instead
                    // of a picture.
                    if (metadataInstance.MetadataType.PictureKey != null)
                    {
                        this.TypeIcon = this._metadataTypePictureService.GetPictureFor(metadataInstance.MetadataType, true);
                    }
                    else
                    {
                        this.UseStyleKey = true;
                        this.TypeIcon = metadataInstance.MetadataType.StyleKey;
                    }

                    this.MetadataTypeLabel = metadataInstance.MetadataType.GetLabel();
                }
            }

            // For comments that were never edited, UpdateInformation stays null. That drives
            // IsUpdate and the date fallback in LastDateTimeActionFormatted.
            if (userComment.UpdateUserId.HasValue)
            {
                this.UpdateInformation = new UserCommentOperationViewModel();
                User updateUser = userComment.UpdateUserId.HasValue ? _userService.GetById((long) userComment.UpdateUserId) : null;
                this.UpdateInformation.Load(updateUser, userComment.UpdateTime);
            }
            
            // Given null rights, the flags keep their default of false.
            UserCommentRight.Load(userCommentsRight);
        }
    }
}

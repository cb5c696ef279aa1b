/*
 * Creates, edits, soft-deletes and restores user comments attached to metadata instances or
 * associations, and answers read queries over them. Callers call SetContext first: it flags the
 * context as set, stores the rights cache used by rights checks and content parsing, and hands the
 * consultation mode and user rights to the tag transformation manager. Update and the delete path
 * check rights through the comment rights service, resolve the linked metadata instance or
 * association, and persist through the comment service. They report the outcome as a
 * UserCommentsResult code rather than throwing for most failures.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.UserComments;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.Abstractions.UserComments;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Framework.Helpers;

using System;
using System.Collections.Generic;
using System.Linq;
using NLogLogManager = NLog.LogManager;
using ILogger = NLog.ILogger;

namespace CalreVik.BLL.Services.UserComments
{
    public class UserCommentsManagementService : ServiceWithContextBase, IUserCommentsManagementService
    {
        private readonly IUserCommentsRightService _userCommentsRightService;
        private readonly IWorkflowEngine _workflowEngine;
        private readonly BLL.Services.Abstractions.TagTransformationManager.ITagTransformationManager _tagTransformationManager;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly INavigationContextManager _navigationContextManager;
        private readonly IUserCommentService _userCommentService;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IAssociationInstanceService _associationService;
        /// <summary>
        /// Not readonly because it is only known once SetContext runs; until then it is null, and
        /// the rights checks and content parsing below read it.
        /// </summary>
        private NavigationContext.INavigationRightsCache _navigationRightsCache;


        public UserCommentsManagementService(
            IUserCommentService userCommentService,
            IMetadataInstanceService metadataInstanceService,
            IAssociationInstanceService associationService,
            IUserCommentsRightService userCommentsRightService,
            IWorkflowEngine workflowEngine,
            BLL.Services.Abstractions.TagTransformationManager.ITagTransformationManager tagTransformationManager,
            IMetadataTypeService metadataTypeService,
            INavigationContextManager navigationContextManager)
        {
            _userCommentsRightService = userCommentsRightService;
            _workflowEngine = workflowEngine;
            _tagTransformationManager = tagTransformationManager;
            _metadataTypeService = metadataTypeService;
            _navigationContextManager = navigationContextManager;
            _userCommentService = userCommentService;
            _metadataInstanceService = metadataInstanceService;
            _associationService = associationService;
        }

        /// <summary>
        /// Must run before Update or any delete, which call CheckContextInitialization; the same
        /// cache feeds the UserRights wrapper given to the tag manager and the later per-comment
        /// right checks.
        /// </summary>
        public void SetContext(MetadataConsultationModes metadataConsultationModes, INavigationRightsCache navigationRightsCache)
        {
            this.IsContextSet = true;
            _navigationRightsCache = navigationRightsCache;
            _tagTransformationManager.SetContext(
                    metadataConsultationModes, new UserRights(navigationRightsCache), _navigationContextManager.User);
        }

        /// <summary>
        /// Creates a comment when the model has no Id and edits the stored one otherwise. The
        /// model's IsNew flag, not its Id, chooses between AddSuccess and UpdateSuccess and between
        /// AddError and UpdateError. Exceptions raised inside the try become those error codes, so
        /// a null model yields Error; metadataInstances is only passed on to content parsing.
        /// </summary>
        public UserCommentsResult Update(
            UserCommentBase userCommentElementModel,
            IUserExtendedInfos user,
            INavigationContextManager navigationContext,
            List<MetadataInstance> metadataInstances = null)
        {
            // Runs outside the try, so whatever it raises reaches the caller instead of being
            // turned into an error result.
            this.CheckContextInitialization();
            UserCommentsResult response = new UserCommentsResult();

            try
            {
                Logger.Debug($"Update or create user comment passed by service management");

                if (userCommentElementModel == null)
                {
                    throw new ArgumentNullException(nameof(userCommentElementModel));
                }

                // Refused rights return NotRight before any content is parsed or saved.
                if (!AccessUserCommentsUpdate(userCommentElementModel, navigationContext))
                {
                    response.Result = UserCommentsResultEnum.NotRight;
                    return response;
                }

                // Content is tested after StringHtmlTools.CleanHTMLTags; a null, empty or
                // whitespace-only result ends with Error and nothing is saved.
                if (string.IsNullOrWhiteSpace(StringHtmlTools.CleanHTMLTags(userCommentElementModel.Content, false)))
                {
                    response.Result = UserCommentsResultEnum.Error;
                    return response;
                }

                MetadataInstance metadata = null;

                // The metadata instance link wins when both ids are set; only the instance
                // supplies a display name for the response, while an association is merely checked
                // for existence.
                if (userCommentElementModel.MetadataInstanceId != null)
                {
                    metadata = this._metadataInstanceService.GetById(userCommentElementModel.MetadataInstanceId.Value, false, false);
                    if (metadata == null)
                    {
                        response.MetadataInstanceName = string.Empty;
                        response.Result = UserCommentsResultEnum.Error;
                        return response;
                    }

                    response.MetadataInstanceName = metadata.GetMainLabel();
                }
                else if (userCommentElementModel.AssociationId != null)
                {
                    if (this._associationService.GetById(userCommentElementModel.AssociationId.Value, false, false) == null)
                    {
                        response.AssociationName = string.Empty;
                        response.Result = UserCommentsResultEnum.Error;
                        return response;
                    }
                }
                else
                {
                    // Caught below, so the caller sees AddError or UpdateError rather than this
                    // exception.
                    throw new Exception("No possible create or update user comment because have not link with metadata instance or association");
                }

                // The language comes from the navigationContext argument, not the injected
                // navigation manager; a null context or missing language ends as an error result
                // through the catch.
                long? currentLanguageId = navigationContext?.ActiveLanguageId;
                if (!currentLanguageId.HasValue)
                {
                    throw new ArgumentException("Cannot resolve current language Id");
                }

                UserComment p_userComment;
                // Editing keeps the stored links and parent and replaces only the content.
                if (userCommentElementModel.Id != null)
                {
                    response.UserCommentId = userCommentElementModel.Id;
                    p_userComment = this._userCommentService.GetById(userCommentElementModel.Id.Value, true);
                    if (p_userComment == null)
                    {
                        throw new ArgumentException("user comment not exist");
                    }

                    // Client content passes through the tag transformation manager with
                    // auto-complete and HTML integrity checking, on edit as on create, using the
                    // role and domain list from the cache set by SetContext.
                    p_userComment.Content = this._tagTransformationManager.ParseClientValue(
                        userCommentElementModel.Content,
                        user,
                        currentLanguageId.Value,
                        this._navigationRightsCache.AllUserRoleAndDomains,
                        applyAutoComplete: true,
                        verifyIntegrityHtml: true,
                        metadataInstances);
                }
                else
                {
                    string content = this._tagTransformationManager.ParseClientValue(
                        userCommentElementModel.Content,
                        user,
                        currentLanguageId.Value,
                        this._navigationRightsCache.AllUserRoleAndDomains,
                        applyAutoComplete: true,
                        verifyIntegrityHtml: true,
                        metadataInstances);

                    // ParentId becomes MetadataCommentParentId, which Delete later uses to find
                    // replies to a comment.
                    p_userComment = new UserComment(this._metadataTypeService, this._metadataInstanceService)
                    {
                        Content = content,
                        MetadataCommentParentId = userCommentElementModel.ParentId,
                    };

                    // The link is validated again before being copied onto the new comment; as
                    // above, the metadata instance takes precedence over the association.
                    if (userCommentElementModel.MetadataInstanceId != null)
                    {
                        metadata = this._metadataInstanceService.GetById(userCommentElementModel.MetadataInstanceId.Value, false, false);
                        if (metadata == null)
                        {
                            response.Result = UserCommentsResultEnum.Error;
                            return response;
                        }
                        p_userComment.MetadataId = userCommentElementModel.MetadataInstanceId;
                    }
                    else if (userCommentElementModel.AssociationId != null)
                    {
                        if (this._associationService.GetById(userCommentElementModel.AssociationId.Value, false, false) == null)
                        {
                            response.Result = UserCommentsResultEnum.Error;
                            return response;
                        }

                        p_userComment.AssociationId = userCommentElementModel.AssociationId;
                    }
                }

                // Tracking data is set for the acting user before the single Save, which serves
                // both a new and an existing comment.
                p_userComment.ManageTrackingProperties(user.Id);
                p_userComment.FillUpdateProperties = true;
                this._userCommentService.Save(p_userComment);


                // Copied after Save so the response carries the comment's Id as it stands once
                // persisted.
                response.UserCommentId = p_userComment.Id;
                response.Result = UserCommentsResultEnum.AddSuccess;
                if (!userCommentElementModel.IsNew)
                {
                    response.Result = UserCommentsResultEnum.UpdateSuccess;
                }

                Logger.Debug($"End of create or update of user comment");
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Not possible add or update user comment");

                // A null model can reach this catch only through the ArgumentNullException above,
                // and it maps to Error.
                if (userCommentElementModel != null && userCommentElementModel.IsNew)
                {
                    //add
                    response.Result = UserCommentsResultEnum.AddError;
                }
                else if (userCommentElementModel != null && !userCommentElementModel.IsNew)
                {
                    //update
                    response.Result = UserCommentsResultEnum.UpdateError;
                }
                else
                {
                    response.Result = UserCommentsResultEnum.Error;
                }
            }

            return response;
        }

        /// <summary>
        /// Soft-deletes each listed comment after first deleting its direct replies, the comments
        /// whose MetadataCommentParentId equals the listed id; only that one level is looked up.
        /// For ids [5] where comment 8 replies to 5, DeleteUserComment runs for 8, then for 5. Each
        /// call adds its own result, and an empty list returns an empty list.
        /// </summary>
        public List<UserCommentsResult> Delete(List<long> userCommentsId, long userId, INavigationContextManager navigationContext)
        {
            List<UserCommentsResult> response = new List<UserCommentsResult>();

            foreach (long id in userCommentsId)
            {
                // Scans GetAll once per listed id to collect the Ids of that comment's replies.
                var list = this._userCommentService.GetAll().Where(c => c.MetadataCommentParentId == id).Select(c => c.Id.Value).ToList();

                if (list.Any())
                {
                    foreach (var item in list)
                    {
                        var respDelete = DeleteUserComment(item, userId, navigationContext);
                        response.Add(respDelete);
                    }

                }

                var resp = DeleteUserComment(id, userId, navigationContext);
                response.Add(resp);
            }

            // Only the first result per MetadataInstanceName is kept, so several deleted comments
            // on one instance give a single entry.
            return response.DistinctBy(c => c.MetadataInstanceName).ToList();
        }

        /// <summary>
        /// Returns only comments on metadata instances whose domain and metadata type match an
        /// AllowRead entry in userRights; comments without a MetadataId are dropped. For example, a
        /// comment on instance 7 in domain 2 with type 4 is kept when some entry has AllowRead,
        /// DomainId 2 and MetadataTypeId 4.
        /// </summary>
        public List<UserComment> FilterByAccessibleDomain(INavigationRightsCache userRights, IUserExtendedInfos user)
        {
            List<UserComment> comments = this._userCommentService.GetAll().ToList();

            this._workflowEngine.GetAllowedState(user);

            // Each distinct instance id is fetched once, with one GetById call per id.
            var ids = comments.Where(m => m.MetadataId.HasValue).Select(m => m.MetadataId.Value).Distinct().ToList();
            var metaList = new List<MetadataInstance>();

            foreach (var id in ids)
            {
                var metadata = this._metadataInstanceService.GetById(id, false, false);
                metaList.Add(metadata);
            }

            var allowedMetadataIds = metaList
                .Where(x => userRights.AllUserDomainRoleMetadataRights.Any(m =>
                        m.AllowRead && m.DomainId == x.GetDomainId() && m.MetadataTypeId == x.MetadataTypeId))
                .Select(y => y.Id.Value)
                .ToList();

            return comments.Where(uc => uc.MetadataId.HasValue && allowedMetadataIds.Contains(uc.MetadataId.Value)).ToList();
        }

        /// <summary>
        /// Undeletes the comments matched by the instance Id and its DeletionId and saves them in
        /// one SaveList call. A missing Id or DeletionId yields RestoreError without touching any
        /// comment, and any exception is logged and also reported as RestoreError.
        /// </summary>
        public UserCommentsResult RestoreCommentsForMetadata(MetadataInstance metadata, long userId)
        {
            UserCommentsResult response = new UserCommentsResult();
            if (metadata.Id == null)
            {

                Logger.Error($"Impossible to restore comments for metadata with null ID");
                response.Result = UserCommentsResultEnum.RestoreError;
                return response;
            }

            try
            {

                // Set before the DeletionId check, so that RestoreError response also carries the
                // instance label.
                response.MetadataInstanceName = metadata.GetMainLabel();

                if (metadata.DeletionId == null)
                {
                    Logger.Error($"Impossible to restore comments for metadata with ID {metadata.Id}, no deletionId found");
                    response.Result = UserCommentsResultEnum.RestoreError;
                    return response;
                }

                List<UserComment> comments = this._userCommentService.GetForMetadataAndDeletionId(metadata.Id.Value, metadata.DeletionId.Value);

                // Each matched comment is undeleted under the restoring user's id before the batch
                // save.
                comments.ForEach(uc => uc.Undelete(userId));

                this._userCommentService.SaveList(comments);

                response.Result = UserCommentsResultEnum.RestoreSuccess;
            }
            catch (Exception e)
            {
                Logger.Error(e, $"An error occured on restoring user comments for metadata with ID : {metadata.Id}");
                response.Result = UserCommentsResultEnum.RestoreError;
            }


            return response;
        }

        /// <summary>
        /// Soft-deletes one comment: it loads the comment, derives the caller's rights from the
        /// comment, its metadata instance and the rights cache, and requires IsAdmin or Delete.
        /// Exceptions in the try, including a missing comment, become DeleteError; success returns
        /// DeleteSuccess with the instance label and the comment Id.
        /// </summary>
        private UserCommentsResult DeleteUserComment(long id, long userId, INavigationContextManager navigationContext)
        {
            this.CheckContextInitialization();

            UserCommentsResult response = new UserCommentsResult();
            try
            {
                UserComment userComment = this._userCommentService.GetById(id, true);
                if (userComment == null)
                {
                    throw new ArgumentException("User Comment not exist");
                }

                MetadataInstance metadata = null;
                if (userComment.MetadataId == null)
                {
                    Logger.Error("Not yet implemented : Trying to delete a comment on association");
                    return response;
                }

                metadata = this._metadataInstanceService.GetById(userComment.MetadataId.Value, false, false);
                UserCommentsRight rightIndd = this._userCommentsRightService.GetRightForCommentOfUser(userComment, metadata, this._navigationRightsCache, navigationContext);

                // Either flag is enough, so an administrator may delete without holding the Delete
                // right.
                if (rightIndd.IsAdmin == false && rightIndd.Delete == false)
                {
                    response.Result = UserCommentsResultEnum.NotRight;
                    return response;
                }

                userComment.MarkForDeletion(userId);

                if (metadata == null)
                {
                    response.Result = UserCommentsResultEnum.Error;
                    return response;
                }

                // The comment is saved marked for deletion by userId rather than removed.
                this._userCommentService.Save(userComment);

                response.MetadataInstanceName = metadata.GetMainLabel();
                response.Result = UserCommentsResultEnum.DeleteSuccess;
                response.UserCommentId = id;
            }
            catch
            {
                response.Result = UserCommentsResultEnum.DeleteError;
            }

            return response;
        }

        /// <summary>
        /// Decides whether the model may be saved. A new comment needs comments allowed on the
        /// instance's metadata type and the Post right in its domain; an existing one needs
        /// comments allowed and the Edit right computed for the stored comment. A model linked only
        /// to an association returns false, and one linked to neither throws.
        /// </summary>
        private bool AccessUserCommentsUpdate(UserCommentBase userCommentElementModel, INavigationContextManager navigationContext)
        {
            this.CheckContextInitialization();

            bool access = false;
            if (userCommentElementModel.MetadataInstanceId != null)
            {
                MetadataInstance metadata = this._metadataInstanceService.GetById(userCommentElementModel.MetadataInstanceId.Value, false, false);
                //Right at metadata level
                var rightInDomain = this._userCommentsRightService.GetRightForDomain(this._navigationRightsCache, metadata.GetDomainId());

                if (userCommentElementModel.IsNew)
                {
                    access = metadata.MetadataType.AllowComments && rightInDomain.Post;
                }
                else
                {
                    // For an existing comment the instance is re-read from the stored comment's
                    // MetadataId, so the rights follow the instance the comment is saved on rather
                    // than the id sent in the model.
                    var comment = this._userCommentService.GetById(userCommentElementModel.Id.Value, true);
                    if (comment != null)
                    {
                        metadata = comment.MetadataId == null ? null : this._metadataInstanceService.GetById(comment.MetadataId.Value, false, false);
                    }
                    //Right at comment level 
                    var rightIndd = this._userCommentsRightService.GetRightForCommentOfUser(comment, metadata, this._navigationRightsCache, navigationContext);
                    access = metadata.MetadataType.AllowComments && rightIndd.Edit;
                }
            }
            else if (userCommentElementModel.AssociationId == null)
            {
                throw new ArgumentException("User Comment is not associated with metadata instance or association ");
            }

            return access;
        }

        /// <summary>
        /// Maps each metadata instance id to the latest CreationTime among the comments
        /// GetByMetadataIds returns; ids without any returned comment are absent. For comments
        /// created at 09:00 and 11:30 on instance 3, the entry is 3 → 11:30.
        /// </summary>
        public Dictionary<long, DateTime?> GetLastPostedCommentDatetime(List<long> metadataInstanceIds)
        {
            return this._userCommentService.GetByMetadataIds(metadataInstanceIds, true)
                                           .GroupBy(c => c.MetadataId.Value)
                                           .ToDictionary(g => g.Key,
                                                         g => g.Max(c => c.CreationTime));
        }

        /// <summary>
        /// Static, so one logger named after this class is shared by all instances.
        /// </summary>
        private static readonly ILogger Logger = NLogLogManager.GetCurrentClassLogger();
    }
}

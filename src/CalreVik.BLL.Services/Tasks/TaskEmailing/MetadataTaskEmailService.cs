/*
 * Sends task notification mails for a metadata instance when a task is assigned, passes through a
 * transition, or is deleted. Each public method calls the base Prepare and finds the recipients
 * from the assignment within the metadata's domain. For each recipient it then loads a named
 * template and sends the result. The mail body is built from a substitution dictionary.
 * BuildSpecificSubstitutionsDictionary supplies the translated texts and the task placeholders,
 * AddMetadataInformations appends the metadata label and redirect URL, and the base
 * GenerateBodyOfMail renders the template for that user.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Tasks;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.Framework.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.Tasks.TaskEmailing
{
    using Task = CalreVik.BLL.Core.Entities.Tasks.Task;

    public class MetadataTaskEmailService : MailServiceBase, IMetadataTaskEmailService
    {
        /// <summary>
        /// _userSecurityService finds users holding a role in a domain, either directly or through
        /// user groups; _userService loads a single user by id.
        /// </summary>
        private readonly IUserService _userService;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IUserSecurityService _userSecurityService;

        public MetadataTaskEmailService(
            IMailTemplateService mailTemplateService,
            IApplicationSettingService applicationSettingService,
            IUITranslationProvider uiTranslationProvider,
            IUserService userService,
            IMetadataInstanceService metadataInstanceService,
            IUserSecurityService userSecurityService,
            IWebsiteUrlProvider websiteUrlProvider)
            : base(mailTemplateService, applicationSettingService, uiTranslationProvider, websiteUrlProvider)
        {
            _userService = userService;
            _metadataInstanceService = metadataInstanceService;
            _userSecurityService = userSecurityService;
        }

        /// <summary>
        /// Recipients are everyone holding the assigned role in the metadata's domain, or only the
        /// assigned user when UserId is set. The flag passed to the template makes the mail say the
        /// task went to the user rather than to their role.
        /// </summary>
        public void SendMailAfterTaskAssignment(MetadataInstance metadata, Assignment assignment, string metadataRedirectUrl)
        {
            Prepare();

            Logger.Debug("Start of mailings");

            // The metadata must carry a domain id, since its value is read directly; it limits the
            // role lookup to that domain.
            var domainId = metadata.GetDomainId().Value;

            IList<User> users = GetUsersFromAssignment(assignment, domainId);

            var specificAssignmentForUser = assignment.UserId.HasValue;

            foreach (var user in users)
            {
                var resultEmailTemplate = LoadTaskAssignedToRoleEmailTemplate(user, metadata, metadataRedirectUrl, specificAssignmentForUser);

                SendMailForTaskWithContent(resultEmailTemplate, user);
            }

            Logger.Debug("End of metadata tasks mailings");
        }

        /// <summary>
        /// Recipients are resolved the same way as for an assignment. Each one gets the
        /// TaskTransitionTriggered template, filled with the task label and the state label
        /// supplied by the caller.
        /// </summary>
        public void SendMailAfterTaskTransitionTriggered(MetadataInstance metadata, Task task, Assignment assignment, string currentTaskStateLabel, string metadataRedirectUrl)
        {
            var user = _userService.GetById(task.CreationUserId.Value);

            Prepare();

            Logger.Debug("Start of mailings");

            var domainId = metadata.GetDomainId().Value;

            IList<User> users = GetUsersFromAssignment(assignment, domainId);

            foreach (var userGroup in users)
            {
                var resultEmailTemplate = LoadTaskTransitionTriggeredEmailTemplate(userGroup, metadata, task, currentTaskStateLabel, metadataRedirectUrl, false);

                SendMailForTaskWithContent(resultEmailTemplate, userGroup);
            }

            Logger.Debug("End of metadata tasks mailings");
        }

        /// <summary>
        /// Recipients are resolved the same way as for an assignment. Each one gets the
        /// TaskAssignedDeleted template, filled with the deleted task's label.
        /// </summary>
        public void SendMailAfterTaskDeleted(MetadataInstance metadata, Task task, Assignment assignment, string metadataRedirectUrl)
        {
            Prepare();

            Logger.Debug("Start of mailings");

            var domainId = metadata.GetDomainId().Value;

            IList<User> users = GetUsersFromAssignment(assignment, domainId);

            foreach (var user in users)
            {
                var resultEmailTemplate = LoadTaskAssignedDeletedEmailTemplate(user, metadata, task, metadataRedirectUrl, false);

                SendMailForTaskWithContent(resultEmailTemplate, user);
            }

            Logger.Debug("End of metadata tasks mailings");
        }

        /// <summary>
        /// When RoleId is set, users from the role's user groups are unioned with users holding the
        /// role directly, group users first; Union drops repeats under User's default equality.
        /// When UserId is set, the list is replaced by that single user, so UserId wins when both
        /// are set. With neither set the list stays empty and the callers send nothing.
        /// </summary>
        private IList<User> GetUsersFromAssignment(Assignment assignment, long domainId)
        {
            IList<User> users = new List<User>();

            if (assignment.RoleId.HasValue)
            {
                var returnedUsers = _userSecurityService.GetAllUsersForRoleDomain(assignment.RoleId.Value, domainId);
                var returnedUsersForUserGroup = _userSecurityService.GetAllUsersForRoleDomainUsingTheUserGroups(assignment.RoleId.Value, domainId);

                users = returnedUsersForUserGroup.Union(returnedUsers).ToList();
            }

            if (assignment.UserId.HasValue)
            {
                users = _userService.GetById(assignment.UserId.Value)
                                    .SingleItemAsEnumerable().ToList();
            }

            return users;
        }

        /// <summary>
        /// A null or empty body returns before anything is sent. When the base SendEmail returns
        /// false, the failure is logged as an error with the user id.
        /// </summary>
        private void SendMailForTaskWithContent(string content, User user)
        {
            Logger.Debug("Start of mailings");

            Logger.Info("Start of email construction");

            if (string.IsNullOrEmpty(content))
                return;

            Logger.Info("End of email construction");

            Logger.Info("Sending the mail");

            if (!SendEmail(user, content))
            {
                Logger.Error("Impossible to send mail to user with ID : " + user.Id.ToString() + ", verify email and server parameters");
            }

            Logger.Info($"Mail sent to user having the id : {user.Id}");
        }

        /// <summary>
        /// Uses the TaskAssignedToRoleSuccess template. The flag is passed as a bool, so the
        /// override takes its bool branch to pick the sentence; for example, true selects the
        /// taskHasBeenAssignedToUser label.
        /// </summary>
        private string LoadTaskAssignedToRoleEmailTemplate(IUserInfos user, MetadataInstance metadata, string metadataRedirectUrl, bool userOnlyAssignment = false)
        {
            var templateName = "TaskAssignedToRoleSuccess";
            var metadataMainLabel = metadata.GetMainLabel();

            var substitutions = this.BuildSpecificSubstitutionsDictionary(userOnlyAssignment, templateName);

            AddMetadataInformations(metadataMainLabel, metadataRedirectUrl, ref substitutions);

            return GenerateBodyOfMail(user, templateName, substitutions);
        }

        /// <summary>
        /// Uses the TaskAssignedDeleted template. The task label goes in as {{taskMainLabel}}, and
        /// the template name makes the override add texts from the deleted-mail translation group.
        /// </summary>
        private string LoadTaskAssignedDeletedEmailTemplate(IUserInfos user, MetadataInstance metadata, Task task, string metadataRedirectUrl, bool userOnlyAssignment = false)
        {
            var templateName = "TaskAssignedDeleted";
            var metadataMainLabel = metadata.GetMainLabel();
            var taskLabel = task.GetLabel();

            var taskSubstitutions = new Dictionary<string, string>
            {
                {"{{taskMainLabel}}", taskLabel }
            };

            var substitutions = this.BuildSpecificSubstitutionsDictionary(taskSubstitutions, templateName);

            AddMetadataInformations(metadataMainLabel, metadataRedirectUrl, ref substitutions);

            return GenerateBodyOfMail(user, templateName, substitutions);
        }

        /// <summary>
        /// Uses the TaskTransitionTriggered template. The task label and the caller's state label
        /// become {{taskMainLabel}} and {{currentTaskStateLabel}}, and the override adds texts from
        /// the transition translation group.
        /// </summary>
        private string LoadTaskTransitionTriggeredEmailTemplate(IUserInfos user, MetadataInstance metadata, Task task, string currentTaskStateLabel, string metadataRedirectUrl, bool userOnlyAssignment = false)
        {
            var templateName = "TaskTransitionTriggered";
            var metadataMainLabel = metadata.GetMainLabel();
            var taskLabel = task.GetLabel();

            var taskSubstitutions = new Dictionary<string, string>
            {
                {"{{taskMainLabel}}", taskLabel },
                {"{{currentTaskStateLabel}}", currentTaskStateLabel}
            };

            var substitutions = this.BuildSpecificSubstitutionsDictionary(taskSubstitutions, templateName);

            AddMetadataInformations(metadataMainLabel, metadataRedirectUrl, ref substitutions);

            return GenerateBodyOfMail(user, templateName, substitutions);
        }

        /// <summary>
        /// For the role assignment mail the object is the user-only flag, which picks the sentence; for the
        /// other mails it is the task placeholders, completed with the texts of the mail's translation group.
        /// </summary>
        protected override Dictionary<string, string> BuildSpecificSubstitutionsDictionary<T>(T specificObject, string templateKey = "")
        {
            if (specificObject is bool userOnlyAssignment)
            {
                return new Dictionary<string, string>
                {
                    { "{{taskAssignedToYourRole}}", _uiTranslationProvider.GetLabel("GenericMetadataTaskAssignedToRoleMailLabels",
                        userOnlyAssignment ? "taskHasBeenAssignedToUser" : "taskHasBeenAssignedToYourRole") }
                };
            }

            // The caller's dictionary is copied, so the writes below leave it unchanged; an object
            // of any other type starts from an empty dictionary.
            var substitutions = specificObject is Dictionary<string, string> taskSubstitutions
                ? new Dictionary<string, string>(taskSubstitutions)
                : new Dictionary<string, string>();
            // Only the exact key TaskAssignedDeleted selects the deleted group, and any other key,
            // including the default empty string, falls to the transition group. For example,
            // TaskTransitionTriggered yields {{theTaskLabel}}, {{ofTheMetadataLabel}} and
            // {{taskTransitionTriggeredMessageLabel}}.
            var (group, messageKey) = templateKey == "TaskAssignedDeleted"
                ? ("GenericMetadataTaskDeletedMailLabels", "taskDeletedMessageLabel")
                : ("GenericMetadataTaskTransitionTriggeredMailLabels", "taskTransitionTriggeredMessageLabel");
            // Indexer assignment replaces any same-named key from the task placeholders instead of
            // throwing.
            substitutions["{{theTaskLabel}}"] = _uiTranslationProvider.GetLabel(group, "theTaskLabel");
            substitutions["{{ofTheMetadataLabel}}"] = _uiTranslationProvider.GetLabel(group, "ofTheMetadataLabel");
            substitutions["{{" + messageKey + "}}"] = _uiTranslationProvider.GetLabel(group, messageKey);
            return substitutions;
        }

        /// <summary>
        /// Uses Add, so a dictionary that already holds either key throws ArgumentException. The
        /// shown override never produces these two keys, so its output can always be passed here.
        /// </summary>
        private void AddMetadataInformations(string metadataMainLabel, string metadataRedirectUrl, ref Dictionary<string, string> substitutions)
        {
            substitutions.Add("{{metadataMainLabel}}", metadataMainLabel);
            substitutions.Add("{{metadataRedirectUrl}}", metadataRedirectUrl);
        }
    }
}

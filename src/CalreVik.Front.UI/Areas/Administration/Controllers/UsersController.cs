/*
 * Serves the administration screens for user accounts: a sortable user grid, a create and details
 * form, bulk delete and activate from the grid, and a grid of one user's security matrix. Form
 * actions build a UserActionViewModel, fill its dropdowns through LoadLists, and on post hand it
 * with UserOperationParameters to the inherited UserManagementService. ErrorNotification and
 * SuccessNotification turn each outcome into a UserNotification and then either re-render the
 * form, redirect to the details page, or return the notification list as the body for the grid's
 * AJAX calls. Licence checks gate every path that can add an active user. The security matrix
 * actions read one matrix from _securityService, and the column templates in UserDetail must use
 * the same keys that GetAllowedUserAccess writes into each row.
 */
using RouteKeys = CalreVik.Contracts.Constants.RouteKeys;
using System;
using System.Collections.Generic;
using System.Linq;
using Kendo.Mvc.UI;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.UI.Areas.Administration.Models.Users;
using CalreVik.Front.UI.Areas.Common.Controllers;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Kendo.Mvc.Extensions;
using CalreVik.Contracts.Constants;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.BLL.Security.UserManagement;
using CalreVik.Front.BLL.Security.UserManagement.UserPicture;
using Microsoft.AspNetCore.Authentication;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Users;
using CalreVik.BLL.Services.Licence;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.Associations.UserRoleManagement;
using CalreVik.Front.BLL.Enums;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using NLog;


namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    [Area("Administration")]
    [FeatureRequirement("Security_Users")]
    public class UsersController : UserPictureController
    {
        private readonly IUserService _userService;
        private readonly IUserSecurityService _securityService;
        private readonly ILanguageService _languageService;
        private readonly IUserPictureService _userPictureService;
        private readonly IUserRoleManagementService _userRoleManagementService;
        /// <summary>
        /// Consulted before every path that can add an active account: the creation form, an
        /// activation posted from the form, and bulk activation from the grid.
        /// </summary>
        private readonly ILicenceManagementService _licenceManagementService;

        /// <summary>
        /// userManagementService goes to the base class and is reached later through the
        /// UserManagementService property for SaveUser and UpdateUsersAccountState; the other
        /// services are kept in fields.
        /// </summary>
        public UsersController(IUserService userService, IUserSecurityService securityService, ILanguageService languageService, IUserManagementService userManagementService, IUserPictureService userPictureService, IUserRoleManagementService userRoleManagementService, ILicenceManagementService licenceManagementService) :
            base(userManagementService)
        {
            _userService = userService;
            _securityService = securityService;
            _languageService = languageService;
            _userPictureService = userPictureService;
            _userRoleManagementService = userRoleManagementService;
            _licenceManagementService = licenceManagementService;
        }

        public IActionResult Index()
        {
            // There is no page of its own here; the list is the entry point of this controller.
            return RedirectToAction("UsersList");
        }

        [RequireAuthentication]
        public IActionResult UsersList()
        {
            // The area, controller and action labels describe this page to the shared layout, and
            // Load is given the navigation context before the view is rendered.
            ConnectedUserViewModel userConnected = new ConnectedUserViewModel
            {
                AreaLabel = "Administration",
                ControllerLabel = "Users",
                ActionLabel = "UsersList",

                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration"
            };

            userConnected.Load(NavigationContextManager);
            return View("UsersList", userConnected); 
        }

        public IActionResult GetAllUsers([DataSourceRequest] DataSourceRequest request)
        {
            // The service is cast to the concrete UserService to reach GetAllOrdered, and each
            // user is wrapped in a grid view model that gets the translation provider and picture
            // service; Select is deferred, so the view models are built only when the sort below
            // enumerates them.
            IEnumerable<UserGridViewModel> allRepresentedUsers = ((UserService)_userService).GetAllOrdered().Select(u =>
            {
                UserGridViewModel viewModel = new UserGridViewModel(UITranslationProvider, _userPictureService);
                viewModel.LoadUser(u);
                return viewModel;
            });
            // The last-name then first-name order is what the grid shows when its request carries
            // no sort of its own; ToDataSourceResult then applies the request's paging, filters
            // and sorts.
            DataSourceResult dse = allRepresentedUsers
                .OrderBy(ln => ln.LastName)
                .ThenBy(fn => fn.FirstName)
                .ToDataSourceResult(request);

            return Json(dse);
        }

        [HttpGet]
        [RequireAuthentication]
        public IActionResult UserCreate()
        {
            // When the licence has no room, the form is never shown; the error is registered with
            // the notification manager and the user is sent back to the list.
            if (!_licenceManagementService.IsUserCreationAvailable())
            {
                IUserNotificationManager userNotificationManager = GetService<IUserNotificationManager>();
                string licenceMaxUsersReachedLabel = 
                    UITranslationProvider.GetLabel(
                        "Generic.Notifications",
                        "licenceMaxUsersReached");
                UserNotification notification = new UserNotification("error", licenceMaxUsersReachedLabel);
                userNotificationManager.RegisterNotification(notification);
                return RedirectToAction("UsersList");
            }
            
            UserActionViewModel actionModel = new UserActionViewModel
            {
                AreaLabel = "Administration",
                ControllerLabel = "Users",
                ActionLabel = RouteKeys.ActionKeys.UserCreate,

                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration"
            };
            
            // A new account cannot be created in the Deleted state, so Deleted is left out of the
            // dropdown, while AwaitingValidation stays available.
            LoadLists(actionModel, proposeDelete:false, proposeAwaitingValidation:true);
            actionModel.DefaultLanguageId = _languageService.GetDefaultLanguage().Id;

            // An 8-character random password is proposed in the form so that a new account always
            // starts with one filled in.
            actionModel.ClearPassword = StringGenerationTools.GenerateRandomString(8);
            return View("UserAction", actionModel);
        }

        [HttpGet]
        [RequireAuthentication]
        public IActionResult UserDetails(long id)
        {
            // Built with the picture and user services, which the parameterless model used by
            // UserCreate does not get.
            UserActionViewModel actionModel = new UserActionViewModel(_userPictureService, _userService)
            {
                AreaLabel = "Administration",
                ControllerLabel = "Users",
                ActionLabel = RouteKeys.ActionKeys.UserDetails,

                DisplayingHelp = true,
                DisplayingUserProfileButton = true,
                
                ActiveActionTracking = true,
                ActionTrackingContext = "Administration"
            };
            // Deleted and AwaitingValidation are left out only when the requested id is the
            // connected user's own; for example, with connected user 12, opening id 12 hides both
            // states while opening id 7 offers both. If NavigationContextManager is null, the
            // comparison is with null and both states are offered.
            LoadLists(actionModel, proposeDelete: id != NavigationContextManager?.UserId, proposeAwaitingValidation: id != NavigationContextManager?.UserId);
            // An id of 0 is treated as no user and leads back to the list, even though the
            // dropdowns were already loaded.
            if(id != 0)
            {
                var currentUser = _userService.GetById(id, false, true);
                actionModel.LoadUserAction(currentUser);
                return View("UserAction", actionModel);
            }
            return RedirectToAction("UsersList");
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult UserAction(UserActionViewModel userModel)
        {
            // For an activation with no licence room, the state is set back to the previous one
            // and the lists and label are reloaded, so the re-rendered form shows the unchanged
            // state next to the error.
            if (userModel.IsAnActivation())
            {
                if (!_licenceManagementService.IsUserCreationAvailable())
                {
                    userModel.AccountStateEnum = userModel.PreviousAccountStateEnum;
                    LoadLists(userModel, proposeDelete: true, proposeAwaitingValidation: true);
                    userModel.LoadAccountStateLabel();

                    string licenceMaxUsersReachedLabel =
                        UITranslationProvider.GetLabel(
                            "Generic.Notifications",
                            "licenceMaxUsersReached");
                    return ErrorNotification(licenceMaxUsersReachedLabel, string.Empty, userModel);
                }
            }
            
            // The lists are rebuilt on every post because a posted model does not carry them and
            // every error path re-renders the form. Deleted is offered whenever Id has a value;
            // without an Id it depends on the comparison with the connected user id.
            // AwaitingValidation is hidden only when the posted Id equals that id.
            LoadLists(
                userModel, 
                proposeDelete: userModel.Id.HasValue || userModel.Id != NavigationContextManager?.UserId, 
                proposeAwaitingValidation: userModel.Id != NavigationContextManager?.UserId
                );
            if (ModelState.IsValid)
            {
                // An admin account is always saved as Enabled whatever state was posted; otherwise
                // the posted state must be present, because GetValueOrThrow throws when it is
                // null. Saves from this form always ask for the welcome email.
                UserOperationParameters operationParameters = new UserOperationParameters
                {
                    AccountState = (userModel.IsAdmin ? AccountStatesEnum.Enabled : userModel.AccountStateEnum.GetValueOrThrow()),
                    OperationDoneBy = AccountManagedByEnum.ByAnotherUser,
                    SendWelcomeEmail = true,
                    ActingUser = NavigationContextManager.User
                };

                // A deletion is refused when no other user holds the same security access; the
                // check runs on the single posted Id, and 0 is used when there is none.
                if (userModel.AccountStateEnum == AccountStatesEnum.Deleted && !_userRoleManagementService.CheckIfOtherUsersHaveSameSecurityAccess(new[] { userModel.Id.GetValueOrDefault() }))
                    return ErrorNotification(UITranslationProvider.GetLabel("Enum.EnumUserRegistrationResult", "noOtherUsersWithSameSecurityFeatures"), string.Empty, userModel);

                        // SaveUser serves both inserting and updating, and only its two success
                        // results go on to the picture step.
                        UserOperationResult result = UserManagementService.SaveUser(userModel, operationParameters);
                        if (result.Result == RegistrationResultEnum.UpdateUserAccountStateSuccess || result.Result == RegistrationResultEnum.InsertUserSuccess)
                        {

                            // The picture is saved only after the account, because it is attached
                            // to the saved result.User and recorded against the connected user's
                            // id.
                            if (userModel.UserPicture != null && userModel.UserPicture.Any())
                            {
                                PictureUpdateResult savePictureResult = SavePicture(result.User, userModel.UserPicture.ToList(), NavigationContextManager.UserId.Value);

                                // At this point the account change is already stored, so a picture
                                // failure returns the form with an error while the saved account
                                // stays as it is.
                                if (savePictureResult == PictureUpdateResult.Success)
                                    return SuccessNotification(result.Result.GetDescription(), userModel.Login, result.User.Id.GetValueOrThrow());
                                else
                                    return ErrorNotification(savePictureResult.GetDescription(), userModel.Login, userModel);
                            }
                            else
                                return SuccessNotification(result.Result.GetDescription(), userModel.Login, result.User.Id.GetValueOrThrow());
                        }
                        else
                            return ErrorNotification(result.Result.GetDescription(), userModel.Login, userModel);
                }

                // Reached only when model binding or validation failed; nothing has been saved.
                return ErrorNotification(UITranslationProvider.GetLabel("Generic.Notifications", "invalidForm"), string.Empty, userModel);
        }

        /// <summary>
        /// Builds the account-state dropdown from every enum value, with the two flags removing
        /// Deleted and AwaitingValidation. Each option's value is the enum's integer, so the posted
        /// choice binds back to AccountStateEnum. Selected marks the model's current state.
        /// </summary>
        private void LoadLists(UserActionViewModel userActionViewModel, bool proposeDelete, bool proposeAwaitingValidation)
        {
            //Account State List
            IEnumerable<AccountStatesEnum> accountStates = EnumTools.GetValues<AccountStatesEnum>();
            List<SelectListItem> states = 
                accountStates.Where(v => proposeDelete || v != AccountStatesEnum.Deleted)
                    .Where(y => proposeAwaitingValidation || y != AccountStatesEnum.AwaitingValidation)
                    .Select(value => new SelectListItem()
                {
                    Text = value.GetDescription(),
                    Value = ((int)value).ToString(),
                    Selected = value == userActionViewModel.AccountStateEnum
                }).ToList();
            userActionViewModel.AccountStates = states;

            //Language List
            IEnumerable<Language> langList = _languageService.GetAllVisible();
            // Only visible languages are offered, labelled by GetLabel and valued by id. The
            // Select is deferred and is enumerated when the view renders.
            userActionViewModel.Languages = langList.Select(l => new SelectListItem(l.GetLabel(), l.Id.GetValueOrThrow().ToString()));
        }

        /// <summary>
        /// Has three effects that can combine: registerNotification stores the notification with
        /// the notification manager. A null model returns it as a one-item list with status 200 for
        /// the grid's AJAX callers. Otherwise the message is added as a model-level error under the
        /// empty key and the UserAction form is rendered again.
        /// </summary>
        private IActionResult ErrorNotification(string message, string entityName, UserActionViewModel model, bool registerNotification = true)
        {
            UserNotification notification = new UserNotification("error", message, entityName);
            if (registerNotification)
            {
                IUserNotificationManager userNotificationManager = GetService<IUserNotificationManager>();
                userNotificationManager.RegisterNotification(notification);
            }
            if (model == null)
            {
                List<UserNotification> viewModel = new List<UserNotification>() { notification };
                return Ok(viewModel);
            }
            ModelState.AddModelError(string.Empty, message);
            return View("UserAction", model);
        }

        /// <summary>
        /// With an id, this redirects to UserDetails so that the saved account is shown by a fresh
        /// GET. With a null id it returns the notification as a one-item list for AJAX callers.
        /// </summary>
        private IActionResult SuccessNotification(string message, string entityName, long? idUser, bool registerNotification = true)
        {
            UserNotification notification = new UserNotification("success", message, entityName);

            if (registerNotification)
            {
                IUserNotificationManager userNotificationManager = GetService<IUserNotificationManager>();
                userNotificationManager.RegisterNotification(notification);
            }
            if (idUser == null)
            {
                List<UserNotification> viewModel = new List<UserNotification>() { notification };
                return Ok(viewModel);
            }
            return RedirectToAction("UserDetails", new { id = idUser });
        }

        /// <summary>
        /// An empty selection returns an info notification without calling the service or
        /// registering it; the same label serves as both entity name and message.
        /// </summary>
        [HttpPost]
        public IActionResult UsersListDelete(List<long> selectedUsersIds, [DataSourceRequest] DataSourceRequest request)
        {
            List<UserNotification> notifications = new List<UserNotification>();
            if (!selectedUsersIds.Any())
            {
                UserNotification firstNotif = new UserNotification
                {
                    NameEntity =
                        UITranslationProvider.GetLabel(
                            "Generic.Notifications", "deleteEmpty"),
                    Message = UITranslationProvider.GetLabel(
                        "Generic.Notifications", "deleteEmpty"),
                    Type = "info"
                };
                notifications.Add(firstNotif);
                return Ok(notifications);
            }

            // Bulk deletion never sends a welcome email, and the connected user is recorded as the
            // actor.
            UserOperationParameters opParams = new UserOperationParameters
            {
                AccountState = AccountStatesEnum.Deleted,
                OperationDoneBy = AccountManagedByEnum.ByAnotherUser,
                SendWelcomeEmail = false,
                ActingUser = NavigationContextManager.User
            };

            // The ids go into a SortedSet, which removes duplicates, and then all users are
            // filtered against it. Ids that match no user are dropped without notice; for example,
            // [5, 5, 9] with no user 9 updates only user 5.
            SortedSet<long> sortedUsersIds = new SortedSet<long>(selectedUsersIds);
            List<CalreVik.BLL.Core.Entities.Users.User> usersToUpdate = _userService.GetAll().Where(ug => ug.Id.HasValue && sortedUsersIds.Contains(ug.Id.Value)).ToList();

            // The whole batch goes to the service in one call, which returns one result for all of
            // the users.
            UserOperationResult result = UserManagementService.UpdateUsersAccountState(usersToUpdate, opParams);
            if (result.Result == RegistrationResultEnum.UpdateUserAccountStateSuccess)
                return SuccessNotification(result.Result.GetDescription(), String.Join(", ", usersToUpdate.Select(x => x.Login)), null);
            // The two known refusals show their own description; any other result shows a generic
            // contact-support label. Both error paths register the notification as well as
            // returning it.
            if (result.Result == RegistrationResultEnum.DeleteAdminAccountError || result.Result == RegistrationResultEnum.NoOtherUsersWithSameSecurityFeatures)
                return ErrorNotification(result.Result.GetDescription(), null, null);
            else
                return ErrorNotification(UITranslationProvider.GetLabel("Generic.Notifications", "errorContactSupport"), string.Empty, null);
        }

        public IActionResult UsersListActivate(List<long> selectedUsersIds, [DataSourceRequest] DataSourceRequest request)
        {
            // Same empty-selection handling as deletion, returned as a single-item list through
            // SingleItemAsList.
            if (!selectedUsersIds.Any())
            {
                UserNotification firstNotif = new UserNotification
                {
                    NameEntity =
                        UITranslationProvider.GetLabel(
                            "Generic.Notifications", "noSelectedElements"),
                    Message = UITranslationProvider.GetLabel(
                        "Generic.Notifications", "noSelectedElements"),
                    Type = "info"
                };

                return Ok(firstNotif.SingleItemAsList());
            }

            int totalActiveUsers = _userService.GetAllActiveUsers().Count();
            int maxUsersFromLicense = _licenceManagementService.GetMaxUserOfLicence();
            // Every selected id counts as a new activation. For example, with a licence maximum of
            // 10, 8 active users and 3 selected, 10 < 11 refuses the whole batch.
            if (maxUsersFromLicense < totalActiveUsers + selectedUsersIds.Count)
            {
                
                string licenceMaxUsersReachedLabel =
                    UITranslationProvider.GetLabel(
                        "Generic.Notifications",
                        "licenceMaxUsersReached");
                
                // The licence error is only returned to the grid, not registered.
                return ErrorNotification(licenceMaxUsersReachedLabel, string.Empty, null, registerNotification: false);
            }
            
            UserOperationParameters opParams = new UserOperationParameters
            {
                AccountState = AccountStatesEnum.Enabled,
                OperationDoneBy = AccountManagedByEnum.ByAnotherUser,
                SendWelcomeEmail = false,
                ActingUser = NavigationContextManager.User
            };

            SortedSet<long> sortedUsersIds = new SortedSet<long>(selectedUsersIds);
            List<CalreVik.BLL.Core.Entities.Users.User> usersToUpdate = _userService.GetAll().Where(ug => ug.Id.HasValue && sortedUsersIds.Contains(ug.Id.Value)).ToList();

            UserOperationResult result = UserManagementService.UpdateUsersAccountState(usersToUpdate, opParams);
            if (result.Result == RegistrationResultEnum.UpdateUserAccountStateSuccess)
                return SuccessNotification(result.Result.GetDescription(), String.Join(", ", usersToUpdate.Select(x => x.Login)), null, registerNotification: false);
            else
                return ErrorNotification(UITranslationProvider.GetLabel("Generic.Notifications", "errorContactSupport"), string.Empty, null);
        }


        // GET: Administration/Users/UserDetail
        public IActionResult UserDetail(int idUser)
        {
            // Builds the Kendo grid column definitions that the UserDetail view reads from
            // ViewData["Columns"]: a group-name column, one column per security domain, and an
            // edit and destroy command column.
            List<GridColumnSettings> userDetailGridSettings = new List<GridColumnSettings>();
            CalreVik.BLL.Core.Entities.Users.User user = _userService.GetById(idUser);
            if (user != null)
            {
                UserSecurityMatrix userSecMatrix = _securityService.GetMatrixForUser(user,null,null);
                userDetailGridSettings.Add(
                    new GridColumnSettings()
                    {
                        Member = "Group.InternalName",
                        Filterable = true,
                        Sortable = true,
                        HtmlAttributes = { { "class", "userGroupColumn" } }
                    }
                    );


                // The domain columns follow the order of userSecMatrix.Domains, which is the same
                // order GetAllowedUserAccess uses to fill each row.
                foreach (var bid in userSecMatrix.Domains)
                {
                    userDetailGridSettings.Add(
                        new GridColumnSettings()
                        {
                            Title = bid.InternalName,
                            Member = "Access",
                            ClientTemplate = $"#=Access['{bid.InternalName}']#",
                            Encoded = true


                        }
                    );
                }


                userDetailGridSettings.Add(
                    new GridCommandColumnSettings()
                    {
                        Commands =
                        {
                            new GridEditActionCommand(),
                            new GridDestroyActionCommand{},
                        },
                        Title = "Commands"
                    }
                    );

                ViewData["Columns"] = userDetailGridSettings;

                return View("UserDetail", user);
                
            }
            // When no user is found for the id, the page is not shown and the caller goes back to
            // the list.
            return RedirectToAction("UsersList");
        }

        public IActionResult SetAllowedUserAccess(int idUser, [DataSourceRequest] DataSourceRequest request,[Bind(Prefix = "models")]IEnumerable<AllowedUserAccesViewModel> listAllowedUsersAccess)
        {
            // Answers the grid's update call with the matrix as read again from the security
            // service, so the grid shows the stored rights after the call.
            return Json(GetAllowedUserAccess(idUser).ToDataSourceResult(request));
        }

        [HttpGet]
        public IActionResult GetAllowedUserAccess(int idUser, [DataSourceRequest] DataSourceRequest request)
        {
            return Json(GetAllowedUserAccess(idUser).ToDataSourceResult(request));
        }

        /// <summary>
        /// Turns the user's security matrix into one grid row per group. The bool array is indexed
        /// [group, domain] in the same order as Groups and Domains, and each cell becomes a green
        /// div when allowed and a red one when not. Group is set inside the domain loop, so with
        /// zero domains a row is added with Group unset.
        /// </summary>
        private List<AllowedUserAccesViewModel> GetAllowedUserAccess(int idUser)
        {
            List<AllowedUserAccesViewModel> result = new List<AllowedUserAccesViewModel>();
            CalreVik.BLL.Core.Entities.Users.User user = _userService.GetById(idUser);
            UserSecurityMatrix userSecMatrix= _securityService.GetMatrixForUser(user,null,null);
            var arrayBoolUserSec = userSecMatrix.GetAllowedRightsAsBoolArray();
            for (int i = 0; i < userSecMatrix.Groups.Count; i++)
            {
                var group = userSecMatrix.Groups[i];
                AllowedUserAccesViewModel inter = new AllowedUserAccesViewModel();
                for (int j = 0; j < userSecMatrix.Domains.Count; j++)
                {
                    var domain = userSecMatrix.Domains[j];
                    inter.Group = group;
                    var allow = arrayBoolUserSec[i,j];
                    string str = allow ? "<div style='height:40px;width:100%;background-color:green'></div>" : "<div style='height:40px;width:100%;background-color:red'></div>";
                    // Keyed by domain InternalName, the same key used by the column templates that
                    // UserDetail builds.
                    inter.Access.Add(domain.InternalName, (str as object));
                 
                }
                result.Add(inter);
            }
            return result;
        }

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    }
}

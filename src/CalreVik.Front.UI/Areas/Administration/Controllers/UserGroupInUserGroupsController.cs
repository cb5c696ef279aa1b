using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Kendo.Mvc.Extensions;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Utilities;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using Microsoft.AspNetCore.Mvc;
using CalreVik.Front.UI.Areas.Administration.Models.UserGroupInUserGroups;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Services.Security.Associations.UserGroupInUserGroupManagement;
using CalreVik.BLL.Services.Security.Associations.UserGroupRoleManagement;

namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    /// <summary>
    /// Screens for nesting security groups and for adding or removing users in a group. Child
    /// values are posted as "G&lt;id&gt;" for a group and "U&lt;id&gt;" for a user; parent values
    /// are plain group ids.
    /// </summary>
    [Area("Administration")]
    [FeatureRequirement("Security_Groups")]
    public class UserGroupInUserGroupsController : CalreVikControllerBase
    {
        private readonly IUserGroupInUserGroupService _userGroupInUserGroupService;
        private readonly IUserGroupService _userGroupService;
        private readonly IUserService _userService;
        private readonly IUserInUserGroupService _userInUserGroupService;
        private readonly IUserGroupRoleManagementService _userGroupRoleManagementService;
        private readonly IUserGroupInUserGroupManagementService _userGroupInUserGroupManagementService;

        /// <summary>
        /// UserGroupInUserGroupsController constructor
        /// </summary>
        /// <param name="userGroupsInUserGroupsService">Association between userGroup and userGroups service</param>
        /// <param name="userGroupService">UserGroup service</param>
        /// <param name="userService">User service</param>
        /// <param name="userInUserGroupService">usersinusergroups service</param>
        /// <param name="userGroupRoleManagementService">userGroupRoleManagementService</param>
        /// <param name="userGroupInUserGroupManagementService">userGroupInUserGroupManagementService</param>
        public UserGroupInUserGroupsController(IUserGroupInUserGroupService userGroupsInUserGroupsService, IUserGroupService userGroupService, IUserService userService, IUserInUserGroupService userInUserGroupService, IUserGroupRoleManagementService userGroupRoleManagementService, IUserGroupInUserGroupManagementService userGroupInUserGroupManagementService)
        {
            _userGroupInUserGroupService = userGroupsInUserGroupsService;
            _userGroupService = userGroupService;
            _userService = userService;
            _userInUserGroupService = userInUserGroupService;
            _userGroupRoleManagementService = userGroupRoleManagementService;
            _userGroupInUserGroupManagementService = userGroupInUserGroupManagementService;
        }

        //********** METHODES POUR LA PARTIE ENFANT

        // GET: Administration/UserGroupInUserGroups/ActionChild/5 - Permet d'afficher la fenêtre de sélection des enfants
        public IActionResult ActionChild(long? id) //si on ouvre une fenetre modale de sélection des enfants, on doit connaître le group en cours via l'id fourni par l'url
        {
            // With no group id in the URL there is no group to show, so an empty result is
            // returned instead of the selection window.
            if (!id.HasValue)
            {
                return new EmptyResult(); //retourne un un UI vide
            }
            UserGroup userGroup = _userGroupService.GetById(id.Value);
            return PartialView("_ActionChildUserGroupInUserGroups", new UserGroupInUserGroupsActionViewModel((long)userGroup.Id, userGroup.GetLabel()));
        }

        /// <summary>
        /// Adds the selected groups and users as children of currentGroup and returns a list of UI
        /// notifications. It only inserts associations that are not already stored. Group
        /// candidates that are found in currentGroup's ancestor chain are refused so that no loop
        /// is created.
        /// </summary>
        [HttpPost]
        public IActionResult ActionChild(long currentGroup, List<string> children)
        {
            List<UserNotification> listUserNotification = new List<UserNotification>(); //Liste des notifications UI affichées à l'utilisateur
            List<long> childrenUsers = new List<long>(); //Liste des utilisateurs sélectionnés devant être ajoutés
            List<long> childrenUserGroups = new List<long>(); //Liste des groupes d'utilisateurs selectionnés devant être ajoutés
            List<UserGroupInUserGroup> userGroupInUserGroupListToCreate = new List<UserGroupInUserGroup>(); // Liste des associations groupe groupe devant être ajoutée en BDD
            List<UserInUserGroup> userInUserGroupListToCreate = new List<UserInUserGroup>(); //Liste des associations groupe utilisateur devant être ajoutée en BDD
            List<string> childUserGroupNotInsertNames = new List<string>() { }; //Liste des utilisateurs ou groupe devant être exclus car créerait une boucle sans fin, pour notification utilisateur
            List<string> childUserGroupNamesToInsert = new List<string>() { }; //Liste des utilisateurs ou groupe devant être inclus, pour notification utilisateur
            List<string> childUserNamesToInsert = new List<string>() { }; //Liste des utilisateurs ou groupe devant être inclus, pour notification utilisateur

            string message;

            UserGroup currentUserGroup = _userGroupService.GetById(currentGroup);

            // An empty or missing selection returns a single "info" notification and writes
            // nothing.
            if (children == null || children.Count == 0)
            {
                //Aucun enfant sélectionné, on affiche un message utilisateur pour le notifier
                message = UITranslationProvider.GetLabel("UI.Administration.UserGroupInUserGroupsAction", "addNoItemsSelected");
                UserNotification userNotification = new UserNotification("info", message, string.Empty);
                listUserNotification.Add(userNotification);
                return new JsonResult(listUserNotification);
            }

            // The first character gives the kind and the rest is the id: "G12" means group 12, and
            // any other prefix is read as a user, so "U100" means user 100. Convert.ToInt64 throws
            // if the text after the first character is not a number.
            foreach (string childValue in children)
            {
                if (childValue.StartsWith("G")) //"G" signifie groupe 
                {
                    childrenUserGroups.Add(Convert.ToInt64(childValue.Substring(1)));
                }
                else //propriété Value = "U100", "U" = pour utilisateur
                {
                    childrenUsers.Add(Convert.ToInt64(childValue.Substring(1)));
                }
            }

            foreach (long childGroupId in childrenUserGroups)
            {
                // An existing association is skipped silently, so a group that is already a child
                // gets no notification at all.
                UserGroupInUserGroup userGroupInUserGroup = _userGroupInUserGroupService.Exist(currentGroup, childGroupId);
                if (userGroupInUserGroup == null) //on vérifie que cette association n'existe pas déjà en BDD
                {
                    UserGroupInUserGroup userGroupInUserGroupToInsert = new UserGroupInUserGroup(_userGroupService)
                    {
                        ParentUserGroupId = currentGroup,
                        ChildUserGroupId = childGroupId
                    };

                    UserGroup UserGroupChildToCheck = _userGroupService.GetById(childGroupId);

                    bool isGroupTobeExcluded = false;
                    List<UserGroupInUserGroup> userGroupInUserGroupWithExcludedGroups = new List<UserGroupInUserGroup>();  // list regroupant les groupes qui ne doivent pas être ajoutées à l'association

                    // The ancestor associations are rebuilt from the database for each candidate
                    // group. They are collected before anything is saved, so groups chosen in the
                    // same request are not checked against each other.
                    userGroupInUserGroupWithExcludedGroups = SecurityAddChild(currentGroup, userGroupInUserGroupWithExcludedGroups);

                    //on sort de la récursion avec l'ensemble des groups qui ne doivent pas être ajoutées à l'association UserGroupList,
                    // on vérifie si le UserGroup à ajouter est contenu dans cette liste

                    foreach (UserGroupInUserGroup association in userGroupInUserGroupWithExcludedGroups)
                    {
                        // A candidate is refused when it appears as the parent in an association
                        // above currentGroup. For example, with A over B and B over currentGroup,
                        // the collected associations have parents A and B, so both are
                        // refused.
                        if (association.ParentUserGroupId == childGroupId)
                        {
                            isGroupTobeExcluded = true;
                            break; //dès qu'il y en a une c'est bon
                        }
                    }

                    if (!isGroupTobeExcluded)
                    {
                        //on ajoute la future association à la liste
                        userGroupInUserGroupListToCreate.Add(userGroupInUserGroupToInsert);
                        //on ajoute le nom du group à la liste des notifications utilisateurs
                        childUserGroupNamesToInsert.Add(UserGroupChildToCheck.GetLabel());
                    }
                    else
                    {
                        //on ajoute le nom du child a la liste des notifications utilisateurs
                        childUserGroupNotInsertNames.Add(UserGroupChildToCheck.GetLabel());
                    }
                }
            }

            //si la liste avec des membres, on les ajoute
            _userGroupInUserGroupService.SaveList(userGroupInUserGroupListToCreate);

            // Group associations have already been saved at this point. Users are saved in a
            // separate call, so a failure here leaves the group additions in place.
            foreach (long childUserId in childrenUsers)
            {
                UserInUserGroup userInUserGroup = _userInUserGroupService.Exist(childUserId, currentGroup);

                if (userInUserGroup == null) //on vérifie que cette association n'existe pas déjà en BDD
                {
                    UserInUserGroup userInUserGroupToInsert = new UserInUserGroup(_userGroupService)
                    {
                        UserGroupId = currentGroup,
                        UserId = childUserId
                    };
                    //on ajoute la future association liste l'utilisateur/le groupe à la liste
                    userInUserGroupListToCreate.Add(userInUserGroupToInsert);

                    User childToCheck = _userService.GetById(childUserId);
                    // The notification shows only the user's last name, whereas the selection list
                    // shows the full name.
                    childUserNamesToInsert.Add(childToCheck.LastName);
                }
            }

            //si la liste contient des membres, on les ajoute
            _userInUserGroupService.SaveList(userInUserGroupListToCreate);

            // reload navigation drop-down as rights might have been modified
            if (childUserNamesToInsert.Any())
            {
                // Navigation rights are reloaded only when users were added. Rights can change for
                // those users, so the menu is refreshed for this request's user.
                ActiveUserRightsProvider.ReloadNavigationRights();
                message = UITranslationProvider.GetLabelFormat("UI.Administration.UserGroupInUserGroupsAction", "addSuccessUserInUserGroups", currentUserGroup.GetLabel());
                UserNotification userNotification = new UserNotification("success", message, String.Join("; ", childUserNamesToInsert.ToArray()));
                listUserNotification.Add(userNotification);
            }
            if (childUserGroupNamesToInsert.Any())
            {
                // Groups refused as loops are collected in childUserGroupNotInsertNames, but this
                // action produces no notification for them.
                message = UITranslationProvider.GetLabelFormat("UI.Administration.UserGroupInUserGroupsAction", "addSuccessUserGroupInUserGroups", currentUserGroup.GetLabel());
                UserNotification userNotification = new UserNotification("success", message, String.Join("; ", childUserGroupNamesToInsert.ToArray()));
                listUserNotification.Add(userNotification);
            }

            return new JsonResult(listUserNotification);
        }

        /// <summary>
        /// Recursively collects every association in which currentGroup, or one of its ancestors,
        /// is the child, and returns the same list it was given. There is no visited set, so the
        /// recursion ends only while the stored associations contain no cycle, which the loop
        /// checks on add are meant to keep true.
        /// </summary>
        private List<UserGroupInUserGroup> SecurityAddChild(long currentGroup, List<UserGroupInUserGroup> result)
        {
            List<UserGroupInUserGroup> userGroupInUserGroupListTemp = _userGroupInUserGroupService.GetByChildId(currentGroup).ToList(); //on récupère tous les UserGroupInUserGroup ou le group passé en paramètre est en Child

            result.AddRange(userGroupInUserGroupListTemp); // permet de préparer une liste avec tous les enfants des enfants, on met tout dans une liste et on appliquera des conditions pour filtrer

            foreach (UserGroupInUserGroup pi in userGroupInUserGroupListTemp)
            {
                //on teste les associations existantes ou on a le groupGroup actuel comme enfant
                List<UserGroupInUserGroup> list = SecurityAddChild((long)pi.ParentUserGroupId, result);

                foreach (UserGroupInUserGroup piito in list)
                {
                    // List.Contains uses the equality defined by UserGroupInUserGroup. The result
                    // is also the list being filled by the recursive call.
                    if (!result.Contains(piito))
                    {
                        result.Add(piito);
                    }
                }
            }

            return result;
        }
        //********** FIN METHODES POUR LA PARTIE ENFANT

        public IActionResult GetAllUserGroupsAndUsers(long id, string text) //id = groupe actuel
        {
            // Matching is ordinal and case-insensitive on any substring, independent of the server
            // culture. For example, "dup" matches "Dupont".
            const CompareOptions ignoreTheCase = CompareOptions.OrdinalIgnoreCase;
            CompareInfo compare = CultureInfo.InvariantCulture.CompareInfo;

            List<UserGroup> listUserGroups = new List<UserGroup>(); // list regroupant l'ensemble des UserGroups
            List<User> listUsers = new List<User>(); //list regroupant tous les utilisateurs pour crée l'association
            List<UserGroupsAndUsersGridViewModel> autocompleteUserGroupsAndUsersViewModels = new List<UserGroupsAndUsersGridViewModel>(); // liste contenant tous les viewModel à retourner au front pour l'auto-complétion
            listUserGroups = _userGroupService.GetAllOrdered().ToList();
            IEnumerable<UserGroupInUserGroup> userGroupInUserGroupList = _userGroupInUserGroupService.GetByParentId(id);

            // Comme les groups enfants doivent pas apparaître dans la list d'autocompletion, on les enlève
            foreach (UserGroupInUserGroup pi in userGroupInUserGroupList)
            {
                UserGroup userGroup = pi.ChildUserGroup;
                if (userGroup != null)
                {
                    // List.Remove removes only the first equal item and does nothing when the
                    // group is not found.
                    listUserGroups.Remove(userGroup);
                }
            }

            //Le groupe actuel ne doit pas apparaître
            UserGroup userGroupIdToRemove = _userGroupService.GetById(id);
            if (userGroupIdToRemove != null)
            {
                listUserGroups.Remove(userGroupIdToRemove);
            }

            //Comme la récursion ne doivent pas apparaître
            List<UserGroupInUserGroup> userGroupInUserGroupIdToRemove = new List<UserGroupInUserGroup>();
            // Every group that is a parent somewhere above id is removed from the list, because
            // adding it as a child would close a loop.
            userGroupInUserGroupIdToRemove = SecurityAddChild(id, userGroupInUserGroupIdToRemove);

            foreach (UserGroupInUserGroup pi in userGroupInUserGroupIdToRemove)
            {
                UserGroup userGroup = pi.ParentUserGroup;
                listUserGroups.Remove(userGroup);
            }


            // on indique tous les utilisateurs sans condition pour l'instant
            listUsers = _userService.GetAllNonDeleted().ToList();

            //liste des utilisateurs ayant déjà été insérés
            IEnumerable<UserInUserGroup> existingUserInUserGroupList = _userInUserGroupService.GetAll().Where(u => u.UserGroupId == id);

            //on évite les doublons doublons ou on enlève aussi les utilisateurs qui existent déjà en BDD pour l'établissement sélectionné
            foreach (UserInUserGroup u in existingUserInUserGroupList)
            {
                User user = _userService.GetById((long)u.UserId);
                if (user != null)
                {
                    listUsers.Remove(user);
                }
            }

            if (!string.IsNullOrEmpty(text))
            {
                // Filtrage sur les usert qui contiennent la variable "text" passée en paramètre d'URL de cette méthode qui est la partie de text tapées par l'utilisateur dans le input d'autocomplétion
                listUsers = listUsers.Where(u => compare.IndexOf(UserHelper.GetFullName(u), text, ignoreTheCase) >= 0).ToList();
            }

            foreach (User up in listUsers)
            {
                //chaque utilisateur est transformé en modele puis ajouté à la liste autocompleteUserGroupsAndUsersViewModels
                UserGroupsAndUsersGridViewModel userGroupsAndUsersGridViewModel = new UserGroupsAndUsersGridViewModel("U" + up.Id.Value.ToString(), UserHelper.GetFullName(up), "User");
                autocompleteUserGroupsAndUsersViewModels.Add(userGroupsAndUsersGridViewModel);
            }

            //Même chose à partir d'ici avec les userGroups
            if (!string.IsNullOrEmpty(text))
            {
                // Filtrage sur les groups qui contiennent la variable "text" passée en paramètre d'URL de cette méthode qui est la partie de text tapées par l'utilisateur dans le input d'autocomplétion
                listUserGroups = listUserGroups.Where(ug => compare.IndexOf(ug.GetLabel(), text, ignoreTheCase) >= 0).ToList();
            }

            foreach (UserGroup ug in listUserGroups)
            {
                //chaque groupe est transformé en modele puis ajouté à la liste autocompleteUserGroupsAndUsersViewModels
                UserGroupsAndUsersGridViewModel userGroupsAndUsersGridViewModel = new UserGroupsAndUsersGridViewModel("G" + ug.Id.Value.ToString(), ug.GetLabel(), "UserGroup");
                autocompleteUserGroupsAndUsersViewModels.Add(userGroupsAndUsersGridViewModel);
            }

            //Retourne la liste du model
            return new JsonResult(autocompleteUserGroupsAndUsersViewModels.Take(100));
        }

        /// <summary>
        /// Removes the selected child groups and users from currentGroupId. Each kind is checked as
        /// a whole batch: if the role management service refuses, none of that kind is removed and
        /// an "error" notification is added, but the other kind is still processed.
        /// </summary>
        public IActionResult DeleteChild(long currentGroupId, List<string> children, [DataSourceRequest]DataSourceRequest request)
        {
            List<long> childrenGroups = new List<long>();
            List<long> childrenUser = new List<long>();
            List<string> childrenGroupNamesToDelete = new List<string>();
            List<string> childrenUserNamesToDelete = new List<string>();

            UserGroup currentGroup = _userGroupService.GetById(currentGroupId);

            string message;
            UserNotification userNotification;
            List<UserNotification> userNotifications = new List<UserNotification>();

            // The same "G"/"U" prefix format as in ActionChild applies. A null children list
            // throws here, because there is no empty-input guard.
            foreach (string child in children)
            {
                if (child.StartsWith("G")) //"G" signifie userGroup
                {
                    childrenGroups.Add(Convert.ToInt64(child.Substring(1)));
                }
                else
                {
                    childrenUser.Add(Convert.ToInt64(child.Substring(1))); //sinon "U" signifie utilisateur, appelé ici "user" parce que c'est ce qu'on attend en paramètre de type List<long> de la méthode de suppression
                }
            }

            if (childrenGroups.Any())
            {
                // The service decides whether the group's security access would still be covered
                // without these children. Its result covers the whole list of children at once.
                if (_userGroupRoleManagementService.CheckIfWeCanDeleteChildrenFromParent(currentGroupId, childrenGroups))
                {
                    foreach (long childGroupId in childrenGroups)
                    {
                        UserGroupInUserGroup userGroupInUserGroupToDelete = _userGroupInUserGroupService.GetByChildIdAndParentId(childGroupId, currentGroupId);

                        if (userGroupInUserGroupToDelete != null)
                        {
                            UserGroup childToCheck = _userGroupService.GetById(childGroupId);
                            childrenGroupNamesToDelete.Add(childToCheck.GetLabel());
                            // DeletePhysical is a hard delete of the association row only; the
                            // groups themselves are kept.
                            _userGroupInUserGroupService.DeletePhysical(userGroupInUserGroupToDelete);
                        }
                    }
                }
                else
                {
                    message = UITranslationProvider.GetLabelFormat("UI.Administration.UserGroupInUserGroupsDelete", "messagePreventDeleteSecurityUserGroupInUserGroup", currentGroup.GetLabel());
                    userNotification = new UserNotification("error", message, String.Join("; ", childrenUserNamesToDelete.ToArray()));
                    userNotifications.Add(userNotification);
                }
            }

            if (childrenUser.Any())
            {
                // The check is for users against the single current group, wrapped in an array
                // because the service takes a set of groups.
                if (_userGroupRoleManagementService.CheckIfOtherUsersHaveSameSecurityAccessWhenDeletingUserInUserGroup(childrenUser, new long[] { currentGroupId }))
                {
                    foreach (long childUserId in childrenUser)
                    {
                        UserInUserGroup userInUserGroupToRemove = _userInUserGroupService.GetByUserIdAndGroupId(childUserId, currentGroupId);

                        if (userInUserGroupToRemove != null)
                        {
                            User childToCheck = _userService.GetById(childUserId);
                            // The notification shows only the user's first name.
                            childrenUserNamesToDelete.Add(childToCheck.FirstName);
                            _userInUserGroupService.DeletePhysical(userInUserGroupToRemove);
                        }
                    }
                }
                else
                {
                    message = UITranslationProvider.GetLabelFormat("UI.Administration.UserGroupInUserGroupsDelete", "messagePreventDeleteSecurityUserInUserGroup", currentGroup.GetLabel());
                    userNotification = new UserNotification("error", message, String.Join("; ", childrenUserNamesToDelete.ToArray()));
                    userNotifications.Add(userNotification);
                }
            }

            // notify parent UserGroup of delete child UserGroup success
            if (childrenGroupNamesToDelete.Any())
            {
                // Rights are reloaded once for each kind of removal that succeeded, so they can be
                // reloaded twice in one request.
                ActiveUserRightsProvider.ReloadNavigationRights();
                message = UITranslationProvider.GetLabelFormat("UI.Administration.UserGroupInUserGroupsDelete", "messageDeleteUserGroupInUserGroupNotif", currentGroup.GetLabel());
                userNotification = new UserNotification("success", message, String.Join("; ", childrenGroupNamesToDelete.ToArray()));
                userNotifications.Add(userNotification);
            }

            // notify parent UserGroup of delete child User success
            if (childrenUserNamesToDelete.Any())
            {
                ActiveUserRightsProvider.ReloadNavigationRights();
                message = UITranslationProvider.GetLabelFormat("UI.Administration.UserGroupInUserGroupsDelete", "messageDeleteUserInUserGroupNotif", currentGroup.GetLabel());
                userNotification = new UserNotification("success", message, String.Join("; ", childrenUserNamesToDelete.ToArray()));
                userNotifications.Add(userNotification);
            }

            return new JsonResult(userNotifications);
        }

        //********** METHODES POUR LA PARTIE PARENT
        private List<UserGroupInUserGroup> SecurityAddParent(long currentGroup, List<UserGroupInUserGroup> result)
        {
            IEnumerable<UserGroupInUserGroup> userGroupInUserGroupListTemp = _userGroupInUserGroupService.GetByParentId(currentGroup); //on récupère tous les UserGroupInUserGroup ou le group passé en paramètre est en Parent
            result.AddRange(userGroupInUserGroupListTemp);
            foreach (UserGroupInUserGroup pi in userGroupInUserGroupListTemp)
            {
                List<UserGroupInUserGroup> list = SecurityAddParent((long)pi.ChildUserGroupId, result);
                foreach (UserGroupInUserGroup piito in list)
                {
                    if (!result.Contains(piito))
                    {
                        result.Add(piito);
                    }
                }
            }
            return result;
        }

        // GET: Administration/UserGroupInUserGroups/ActionParent - Permet d'affciher la fenêtre de sélection des parents
        public IActionResult ActionParent(long? id)
        {
            // si l'identifiant n'est pas vide alors le modal de selection des groupes doit s'ouvrir
            if (!id.HasValue)
            {
                // With no group id there is no group to show, so an empty result is returned
                // instead of the selection window.
                return new EmptyResult();
            }
            UserGroup userGroup = _userGroupService.GetById(id.Value);

            return PartialView("_ActionParentUserGroupInUserGroups", new UserGroupInUserGroupsActionViewModel((long)userGroup.Id, userGroup.GetLabel()));
        }

        /// <summary>
        /// Adds each selected group as a parent of currentGroup. A candidate is refused when it is
        /// already a descendant of currentGroup: for example, with currentGroup over X and X over
        /// Y, Y cannot become a parent.
        /// </summary>
        [HttpPost]
        public IActionResult ActionParent(long currentGroup, List<long> parent)
        {
            List<UserNotification> listUserNotification = new List<UserNotification>();
            UserNotification message;
            List<UserGroupInUserGroup> userGroupInUserGroupsToCreate = new List<UserGroupInUserGroup>();
            List<string> groupToCreate = new List<string>();
            List<string> unauthorizedToCreate = new List<string>();

            string notif;

            UserGroup currentUserGroup = _userGroupService.GetById(currentGroup);

            if (parent == null || !parent.Any())
            {
                notif = UITranslationProvider.GetLabel("UI.Administration.UserGroupInUserGroupsAction", "addNoItemsSelected");
                message = new UserNotification("info", notif, string.Empty);
                listUserNotification.Add(message);
                return new JsonResult(listUserNotification);
            }

            foreach (long item in parent)
            {
                UserGroupInUserGroup userGroupInUserGroup = new UserGroupInUserGroup(_userGroupService) { ParentUserGroupId = item, ChildUserGroupId = currentGroup };
                // Existing links are skipped without any notification.
                UserGroupInUserGroup verif = _userGroupInUserGroupService.Exist(item, currentGroup);
                if (verif == null) //on vérifie que cette association n'existe pas déjà en BDD
                {
                    UserGroup group = _userGroupService.GetById(item);

                    bool isCompanyToExclude = false;
                    List<UserGroupInUserGroup> descendantLinks = new List<UserGroupInUserGroup>();

                    // Descendants are read before anything is saved, so parents chosen in the same
                    // request are not checked against each other.
                    descendantLinks = SecurityAddParent(currentGroup, descendantLinks);
                    foreach (UserGroupInUserGroup association in descendantLinks)
                    {
                        if (association.ChildUserGroupId == item)
                        {
                            isCompanyToExclude = true;
                            break;
                        }
                    }

                    if (!isCompanyToExclude)
                    {
                        userGroupInUserGroupsToCreate.Add(userGroupInUserGroup);
                        groupToCreate.Add(group.GetLabel());
                    }
                    else
                    {
                        unauthorizedToCreate.Add(group.GetLabel());
                    }
                }
            }

            // reload navigation drop-down as rights might have been modified
            if (groupToCreate.Any())
            {
                // Notifications are built before SaveList runs, so the success message is already
                // in the list even if the save fails.
                ActiveUserRightsProvider.ReloadNavigationRights();
                notif = UITranslationProvider.GetLabelFormat("UI.Administration.UserGroupInUserGroupsAction", "addSuccessUserGroupInUserGroups", currentUserGroup.GetLabel());
                message = new UserNotification("success", notif, String.Join("; ", groupToCreate.ToArray()));
                listUserNotification.Add(message);
            }

            if (unauthorizedToCreate.Any())
            {
                notif = UITranslationProvider.GetLabelFormat("UI.Administration.UserGroupInUserGroupsAction", "addErrorUserOrUserGroupInUserGroups", currentUserGroup.GetLabel());
                message = new UserNotification("error", notif, String.Join("; ", unauthorizedToCreate.ToArray()));
                listUserNotification.Add(message);
            }

            _userGroupInUserGroupService.SaveList(userGroupInUserGroupsToCreate);

            return new JsonResult(listUserNotification);
        }

        /// <summary>
        /// Feeds the parent selection autocomplete. It excludes existing parents, all descendants
        /// and the group itself. Ids are sent without a prefix because ActionParent binds them as
        /// List&lt;long&gt;.
        /// </summary>
        public IActionResult GetAllUserGroups(long id, string text) // id=group actuel
        {
            const CompareOptions ignoreTheCase = CompareOptions.OrdinalIgnoreCase;
            CompareInfo compare = CultureInfo.InvariantCulture.CompareInfo;

            List<UserGroupsAndUsersViewModel> viewModels = new List<UserGroupsAndUsersViewModel>();
            List<UserGroup> userGroups = _userGroupService.GetAllOrdered().ToList();
            IEnumerable<UserGroupInUserGroup> userGroupInUserGroups = _userGroupInUserGroupService.GetByChildId(id);

            foreach (UserGroupInUserGroup ugiug in userGroupInUserGroups)
            {
                UserGroup userGroup = ugiug.ParentUserGroup;
                if (userGroup != null)
                {
                    userGroups.Remove(userGroup);
                }
            }

            List<UserGroupInUserGroup> descendantLinks = new List<UserGroupInUserGroup>();

            // Each descendant found is the child side of an association below id; it is removed
            // because making it a parent would create a loop.
            descendantLinks = SecurityAddParent(id, descendantLinks);
            foreach (UserGroupInUserGroup userGroupInUserGroup in descendantLinks)
            {
                UserGroup company = userGroupInUserGroup.ChildUserGroup;
                userGroups.Remove(company);
            }

            UserGroup currentUserGroup = _userGroupService.GetById(id);
            if (currentUserGroup != null)
            {
                userGroups.Remove(currentUserGroup);
            }

            if (!string.IsNullOrEmpty(text))
            {
                userGroups = userGroups.Where(ug => compare.IndexOf(ug.GetLabel(), text, ignoreTheCase) >= 0).ToList();
            }

            foreach (UserGroup company in userGroups)
            {
                UserGroupsAndUsersViewModel viewModel = new UserGroupsAndUsersViewModel(company.Id.Value.ToString(), company.GetLabel(), "userGroup");
                viewModels.Add(viewModel);
            }
            // At most 100 groups are returned, in the order given by GetAllOrdered.
            return new JsonResult(viewModels.Take(100));
        }

        /// <summary>
        /// Removes the selected parent links of currentGroupId. The management service checks the
        /// whole list first, and if it refuses, nothing is removed.
        /// </summary>
        public IActionResult DeleteParent(long currentGroupId, List<long> parentsId, [DataSourceRequest]DataSourceRequest request)
        {
            List<string> groupsToDelete = new List<string>();

            UserGroup currentGroup = _userGroupService.GetById(currentGroupId);

            string notif;
            UserNotification message;
            List<UserNotification> listUserNotification = new List<UserNotification>();

            // A null parentsId is passed to the service as is, because there is no guard before
            // this call.
            if (_userGroupInUserGroupManagementService.CheckIfPossibleToRemoveParentByChildren(currentGroupId, parentsId))

            {
                foreach (long parentGroupId in parentsId)
                {
                    // The argument order here is child then parent, the reverse of the Exist
                    // calls.
                    UserGroupInUserGroup userGroupInUserGroupToDelete = _userGroupInUserGroupService.GetByChildIdAndParentId(currentGroupId, parentGroupId);

                    if (userGroupInUserGroupToDelete != null)
                    {
                        UserGroup parentToCheck = _userGroupService.GetById(parentGroupId);
                        groupsToDelete.Add(parentToCheck.GetLabel());
                        _userGroupInUserGroupService.DeletePhysical(userGroupInUserGroupToDelete);
                    }
                }
            }
            else
            {
                notif = UITranslationProvider.GetLabelFormat("UI.Administration.UserGroupInUserGroupsDelete", "messagePreventDeleteSecurityUserGroupInUserGroup", currentGroup.GetLabel());
                message = new UserNotification("error", notif, currentGroup.GetLabel());
                listUserNotification.Add(message);
            }

            // notify parent UserGroup of delete child UserGroup success
            if (groupsToDelete.Any())
            {
                ActiveUserRightsProvider.ReloadNavigationRights();
                notif = UITranslationProvider.GetLabelFormat("UI.Administration.UserGroupInUserGroupsDelete", "messageDeleteUserGroupInUserGroupNotif", currentGroup.GetLabel());
                message = new UserNotification("success", notif, String.Join("; ", groupsToDelete.ToArray()));
                listUserNotification.Add(message);
            }

            return new JsonResult(listUserNotification);

        }

        /// <summary>
        /// Grid data for the group's direct children only: groups and users merged into one list
        /// and sorted by displayed name before Kendo applies paging and filtering.
        /// </summary>
        [HttpPost]
        public IActionResult AllUserAndUserGroupsInUserGroupsChild(long id, [DataSourceRequest]DataSourceRequest request)
        {
            IEnumerable<UserGroupInUserGroup> childUserGroupsListTemp = _userGroupInUserGroupService.GetByParentId(id);
            // All memberships are loaded and then filtered in memory on the group id.
            IEnumerable<UserInUserGroup> childUsersListTemp = _userInUserGroupService.GetAll().Where(u => u.UserGroupId == id);
            List<UserGroupsAndUsersGridViewModel> childUsersAndUserGroupsListViewModel = new List<UserGroupsAndUsersGridViewModel>();

            foreach (UserGroupInUserGroup child in childUserGroupsListTemp)
            {
                UserGroup childUserGroup = child.ChildUserGroup;
                if (childUserGroup != null)
                {
                    // Id is nullable here; ToString on an empty value gives "", which yields the
                    // bare value "G".
                    UserGroupsAndUsersGridViewModel model = new UserGroupsAndUsersGridViewModel("G" + childUserGroup.Id.ToString(), childUserGroup.GetLabel(), "UserGroup");
                    childUsersAndUserGroupsListViewModel.Add(model);
                }
            }

            foreach (UserInUserGroup childUser in childUsersListTemp)
            {
                User user = _userService.GetById((long)childUser.UserId);
                if (user != null)
                {
                    UserGroupsAndUsersGridViewModel model = new UserGroupsAndUsersGridViewModel("U" + user.Id.ToString(), UserHelper.GetFullName(user), "User");
                    childUsersAndUserGroupsListViewModel.Add(model);
                }
            }

            //Ordonner les noms des enfants UserGroups et User pour l'affichage
            return Json(childUsersAndUserGroupsListViewModel.OrderBy(li => li.ItemName).ToDataSourceResult(request));
        }

        /// <summary>
        /// Grid data for the direct parents of group id; ancestors further up are not included.
        /// </summary>
        [HttpPost]
        public IActionResult AllUserGroupInUserGroupsParent(long id, [DataSourceRequest]DataSourceRequest request)
        {
            List<UserGroupGridViewModel> viewModels = new List<UserGroupGridViewModel>();
            IEnumerable<UserGroupInUserGroup> userGroupInUserGroups = _userGroupInUserGroupService.GetByChildId(id);
            foreach (UserGroupInUserGroup ugiug in userGroupInUserGroups)
            {
                UserGroup company = ugiug.ParentUserGroup;
                if (company != null)
                {
                    UserGroupGridViewModel model = new UserGroupGridViewModel();
                    model.Load(company);
                    viewModels.Add(model);
                }
            }
            return Json(viewModels.ToDataSourceResult(request));
        }
    }
}

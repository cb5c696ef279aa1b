/*
 * Creates, renames and deletes domains, and counts the users in a domain. DomainDelete first
 * removes the domain's links synchronously: domain-group links, user roles, user-group roles,
 * startup-domain user settings and schedules. Users left with no other role get the Everyone role
 * in the common domain. A background task then transfers the domain's metadata to another domain,
 * or deletes it, and only that task marks the domain deleted. Save trims the input, refuses
 * duplicate names and renaming of the common domain, then saves the domain and its translation.
 * Failures are caught and reported through the status in a DomainManagementResult rather than
 * thrown.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Domains.Associations;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Entities.Users.UserSettings;
using CalreVik.Framework.Helpers;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using CalreVik.BLL.Services.Scheduling.Management.Schedules;
using CalreVik.BLL.Services.Globalization;
using CalreVik.Framework.Extensions;

namespace CalreVik.BLL.Services.Security.DomainManagement;

public class DomainManagementService: IDomainManagementService
{
    private readonly IDomainService _domainService;
    private readonly IEntityTranslationProvider _entityTranslationProvider;
    private readonly ITranslationUpdateService _translationUpdateService;
    private readonly IUserRoleService _userRoleService;
    private readonly IDomainInDomainGroupService _domainInDomainGroupService;
    private readonly IUserGroupRoleService _userGroupRoleService;
    private readonly IMetadataInstanceManagementService _metadataInstanceManagementService;
    private readonly IRoleService _roleService;

    private readonly IMetadataDomainTransferManagementService _metadataDomainTransferManagementService;
    private readonly IUserSettingService _userSettingService;
    private readonly IScheduleService _scheduleService;
    private readonly ISchedulesManagementService _schedulesManagementService;
    /// <summary>
    /// Static, so all instances share it; both DomainDelete and the background metadata task log
    /// through it.
    /// </summary>
    private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

    public DomainManagementService(
            IDomainService domainService,
            IEntityTranslationProvider entityTranslationProvider,
            ITranslationUpdateService translationUpdateService,
            IUserRoleService userRoleService,
            IDomainInDomainGroupService domainInDomainGroupService,
            IUserGroupRoleService userGroupRoleService,
            IMetadataInstanceManagementService metadataInstanceManagementService,
            IRoleService roleService,
            IMetadataDomainTransferManagementService metadataDomainTransferManagementService,
            IUserSettingService userSettingService,
            IScheduleService scheduleService,
            ISchedulesManagementService schedulesManagementService
        )
    {
        _domainService = domainService;
        _entityTranslationProvider = entityTranslationProvider;
        _translationUpdateService = translationUpdateService;
        _userRoleService = userRoleService;
        _domainInDomainGroupService = domainInDomainGroupService;
        _userGroupRoleService = userGroupRoleService;
        _metadataInstanceManagementService = metadataInstanceManagementService;
        _roleService = roleService;
        _metadataDomainTransferManagementService = metadataDomainTransferManagementService;
        _userSettingService = userSettingService;
        _scheduleService = scheduleService;
        _schedulesManagementService = schedulesManagementService;
    }
    /// Try the delete the domain with the specified Id<br/>
    /// Before doing that, the domain MUST have the UserDeletable property set to true else the result is Undeletable<br/>
    /// The metadata instances created for the domain are either transferred to the transfer domain or deleted,
    ///
    public DomainManagementResult DomainDelete(Domain domain, long userId, Domain transferDomain = null)
    {
        var result = new DomainManagementResult();
        try
        {
            // A domain without an Id is not processed: the result comes back with no name, id or
            // status assigned.
            if (domain.Id != null)
            {
                var domainId = domain.Id;
                // Null when no transfer domain is given, which makes the background task delete
                // the metadata instead of transferring it.
                var domainIdToTransfer = transferDomain?.Id;

                //domain id to delete = domain that a user want to delete

                result.DomainName = domain.GetLabel();
                result.DomainId = domain.Id;

                if (result.MetadataOperationResultEnum == MetadataInstanceResultEnum.TransferError ||
                    result.MetadataOperationResultEnum == MetadataInstanceResultEnum.DeleteListError)
                {
                    result.DomainManagementResultEnum = DomainManagementResultEnum.DeleteError;

                    return result;
                }

                // Domains created through Save always get UserDeletable true; any domain without
                // it reports Undeletable and nothing is removed.
                if (domain.UserDeletable)
                {
                    // These removals run before the metadata work starts. An exception in any of
                    // them goes to the catch below and yields DeleteError, and the background task
                    // is then never started.
                    DeleteDomainAssociationsWithDomainGroups(domain.Id.Value);
                    // returns the users that only had roles in this domain and got the default right
                    result.UserWithDefaultRight = DeleteDomainAssociationsWithUserRoles(domain.Id.Value);
                    DeleteDomainAssociationWithUserGroupRoles(domain.Id.Value);
                    // Uses the id copied into the result, which is non-null here because of the Id
                    // check above.
                    DeleteDefaultDomainAndRolesAfterDeleteDomain(result.DomainId.Value);

                    DeleteAllSchedulesWithSpecificDomainId(domain.Id.Value, userId);

                    // Runs in the background and is not awaited (the page tells the user the
                    // deletion may take a few minutes); the domain is marked deleted there, only
                    // once its metadata was transferred or removed.
                    ManageMetadataInstanceOnDomainDeletion(userId, domainIdToTransfer, domain);

                    // Success is reported before the background task finishes; that task's outcome
                    // shows only in the log and in whether the domain ends up marked.
                    result.DomainManagementResultEnum = DomainManagementResultEnum.DeleteSuccess;
                }
                else
                {
                    result.DomainManagementResultEnum = DomainManagementResultEnum.Undeletable;
                }
            }
        }
        catch (Exception ex)
        {
            // Also reached when domain itself is null, because domain.Id is read first; the log
            // message uses domain?.Id for that case.
            result.DomainManagementResultEnum = DomainManagementResultEnum.DeleteError;
            Logger.Warn(ex, $"Error while trying to delete the domain with the id : {domain?.Id}");
        }

        return result;
    }
    /// <summary>
    /// Starts the metadata work on a pool thread and returns at once. When that work fails it is
    /// logged and the domain is not marked deleted, so its deletion can be asked again.
    /// </summary>
    private void ManageMetadataInstanceOnDomainDeletion(long userId, long? transferDomainId, Domain domain) {
        
        var domainId = domain.Id;
        // The lambda captures the domain instance, both ids and userId. It runs after DomainDelete
        // has returned, so its exceptions never reach the caller and are handled inside.
        var task = new Task(() =>
        {
            try
            {
                MetadataInstanceResultEnum metadataResult;
                // With a transfer domain all metadata is moved there; without one the domain's
                // metadata is deleted.
                if (transferDomainId != null)
                {   
                    metadataResult = _metadataDomainTransferManagementService.TransferAllMetadataFromDomain(domainId, transferDomainId, userId);
                }
                else
                {
                    metadataResult = _metadataInstanceManagementService.DeleteForDomain(domainId, userId);
                }

                // Only these two results stop the marking; any other result lets the domain be
                // marked deleted and saved.
                if (metadataResult == MetadataInstanceResultEnum.TransferError || metadataResult == MetadataInstanceResultEnum.DeleteListError)
                {
                    Logger.Error($"The metadata of the domain with the id {domainId} could not be transferred or deleted ({metadataResult}), the domain is not marked deleted");
                    return;
                }

                // Deletion is logical: the domain row stays and is only marked, while the
                // associations are removed physically.
                domain.MarkForDeletion(userId);
                _domainService.Save(domain);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"Error while transferring or deleting the metadata of the domain with the id {domainId}, the domain is not marked deleted");
            }
        });
    
        task.Start();
    }
    /// <summary>
    /// Removes the startup preferences of users whose selected startup domain is the deleted one.
    /// Example: when domain 12 is deleted, user 7 with Usr_SelectedStartupDomain 12 loses both the
    /// startup-domain and startup-roles settings. User 8, whose startup domain is 3, keeps both.
    /// </summary>
    private void DeleteDefaultDomainAndRolesAfterDeleteDomain(long deletedDomainId)
    {
        // All settings are loaded once into memory, and both filters below run over that same
        // list.
        var userSettings = _userSettingService.GetAll().ToList();

        // GetValueAs<long> reads the stored setting value as a domain id so it can be compared
        // with the deleted one.
        var userToDeleteUserSetting = userSettings
            .Where(us => us.SettingKey == "Usr_SelectedStartupDomain" 
                         && us.GetValueAs<long>() == deletedDomainId)
            .Select(us => us.UserId);
        
        // Startup-roles settings are removed only for users whose startup domain matched; other
        // users' settings stay untouched.
        var userSettingsToDelete = userSettings
            .Where(us => (us.SettingKey == "Usr_SelectedStartupDomain" 
                          || us.SettingKey == "Usr_SelectedStartupRoles") && userToDeleteUserSetting.Contains(us.UserId))
            .ToList();
        
        _userSettingService.DeleteListPhysical(userSettingsToDelete);
    }
    
    private void DeleteDomainAssociationsWithDomainGroups(long domainId)
    {
        var domainInDomainGroupAssociation =
            _domainInDomainGroupService
                .GetDomainAssociationsForDomainId(domainId)
                .ToList();

        _domainInDomainGroupService.DeleteListPhysical(domainInDomainGroupAssociation);
    }
    
    /// <summary>
    /// Removes every user role in the domain. Each user who would be left with no role is given the
    /// Everyone role in the common domain, and their ids are returned. Example: domain 12 is
    /// deleted, user 4 has roles only in 12, user 5 has roles in 12 and 3. User 4 gets Everyone in
    /// the common domain and is returned; user 5 keeps the domain-3 role and is not returned.
    /// </summary>
    private List<long> DeleteDomainAssociationsWithUserRoles(long domainId) 
    {
        var commonDomain = _domainService.GetCommonDomain();
        
        // If Everyone has no id, GetValueOrThrow below throws as soon as one user needs the
        // default role, and DomainDelete then reports DeleteError.
        var everyoneRole = _roleService.GetByName("Everyone");
        
        var domainUserRole =
            _userRoleService.GetForDomain(domainId)
                .ToList();
        
        //Lookup users that have only specific domain role
        var distinctUserIds = domainUserRole
            .Select(ur => ur.UserId)
            .Distinct()
            .ToList();
        
        // New roles are only collected in this loop. The domain's roles are deleted physically
        // first and the defaults saved afterwards.
        var defaultUserDomainRoles = new List<UserRole>();
        
        foreach (var userId in distinctUserIds)
        {
            // Read before any deletion, so the user's roles in the deleted domain are still
            // included; All is true only when every one of them belongs to that domain.
            var domainRolesForUser = _userRoleService.GetForUser(userId).ToList();
            var hasOnlySpecificDomainRoleAssociation =
                domainRolesForUser.All((ur) =>
                {
                    return ur.DomainId == domainId;
                });

            if (hasOnlySpecificDomainRoleAssociation)
            {
                //this user only has roles in the deleted domain
                defaultUserDomainRoles.Add(
                    new UserRole(_roleService, _domainService)
                    {
                        RoleId = everyoneRole.Id.GetValueOrThrow("Impossible to retrieve id of role : Everyone"),
                        UserId = userId,
                        DomainId = commonDomain.Id
                    });
            }
        }
        
        //Delete domain specific 
        _userRoleService.DeleteListPhysical(domainUserRole);
        // save default
        _userRoleService.SaveList(defaultUserDomainRoles);
        

        // Built from the roles added above, so each qualifying user appears once, since
        // distinctUserIds holds no duplicates.
        var userWithDefaultRightAfterDomainDelete = defaultUserDomainRoles.Select(dur => dur.UserId.Value).ToList();
        
        return userWithDefaultRightAfterDomainDelete;
    }
    
    private void DeleteDomainAssociationWithUserGroupRoles(long domainId)
    {
        var userGroupRoleDomainAssociation =
            _userGroupRoleService.GetForDomain(domainId)
                .ToList();
        
        _userGroupRoleService.DeleteListPhysical(userGroupRoleDomainAssociation);
    }
    
    /// <summary>
    /// Each schedule of the domain is deleted logically in its own call, recording userId; Id!
    /// assumes every loaded schedule has an id.
    /// </summary>
    private void DeleteAllSchedulesWithSpecificDomainId(long domainId, long userId)
    {
        var schedulesWithSpecificDomainId = _scheduleService.GetAllByDomain(domainId).ToList();
        for (var i = 0; i < schedulesWithSpecificDomainId.Count; i++)
        {
            _schedulesManagementService.DeleteLogical(schedulesWithSpecificDomainId[i].Id!.Value, userId);
        }
    }
    
    /// <summary>
    /// Creates a domain when the model has no Id, otherwise loads the existing one. The status set
    /// in either branch is overwritten when a check fails or an exception is caught.
    /// </summary>
    public DomainManagementResult Save(IParameterElementModel domainActionViewModel)
    {
        var result = new DomainManagementResult();
        
        // Trimming comes before the checks, so a name differing only by surrounding spaces counts
        // as the same name in Exists and in the common-domain comparison.
        domainActionViewModel.InternalName = domainActionViewModel.InternalName.SafeTrim()!;
        domainActionViewModel.InternalDescription = domainActionViewModel.InternalDescription.SafeTrim()!;
        
        try
        {
            Domain domain;
            if (domainActionViewModel.Id == null)
            {   
                domain = new Domain(_entityTranslationProvider);
                domain.SetInternalFields(domainActionViewModel.InternalName, domainActionViewModel.InternalDescription);
                domain.UserDeletable = true;
                result.DomainManagementResultEnum = DomainManagementResultEnum.AddSuccess;
                result.DomainName = domain.InternalName;
            }
            else
            {
                // For an existing domain the model's name and description are not written to the
                // entity here; they reach it only through the translation update below.
                domain = _domainService.GetById(domainActionViewModel.Id.GetValueOrThrow());
                result.DomainManagementResultEnum = DomainManagementResultEnum.UpdateSuccess;
                result.DomainName = domain.GetLabel();
            }
            
            // Checked for both new and existing domains, with the model's Id passed along; a match
            // saves nothing and returns AlreadyExist.
            if (_domainService.Exists(domainActionViewModel.InternalName, domainActionViewModel.Id))
            {
                result.DomainManagementResultEnum = DomainManagementResultEnum.AlreadyExist;   
            }
            else if (domain.IsCommon && domainActionViewModel.InternalName != domain.GetLabel())
            {
                result.DomainManagementResultEnum = DomainManagementResultEnum.UnauthorizedCommonDomainRenaming;   
            }
            else
            {
                // DomainId is read after this save, so for a new domain it holds the Id the save
                // gave it.
                _domainService.Save(domain);
                result.DomainId = domain.Id;

                var translation = new TranslationLabelValueHolder()
                {
                    Description = domainActionViewModel.InternalDescription,
                    MainLabel = domainActionViewModel.InternalName
                };
                // The trimmed name and description become the main label and description of the
                // domain's translation.
                _translationUpdateService.UpdateEntityTranslation(domain, translation, null, null, true);
            }
        }
        catch (Exception e)
        {
            result.DomainManagementResultEnum = DomainManagementResultEnum.Error;
            Logger.Warn(e, $"Error while trying to create or update the domain with id : {domainActionViewModel.Id}");
        }
        
        return result;    
    }

    /// <summary>
    /// Counts the distinct users holding at least one role in the domain. Example: roles (user 1,
    /// domain 5), (user 1, domain 5), (user 2, domain 5) give 2.
    /// </summary>
    public int GetNumberOfUsersByDomain(long? domainId)
    {
        // Grouping runs in memory after ToList; each group stands for one user, so the number of
        // groups equals the number of users.
        var query =  _userRoleService.GetAll()
                                .Where(x => x.DomainId == domainId)
                                .ToList()
                                .GroupBy(x => x.UserId)
                                .Select(x => x.FirstOrDefault());
        var result = query.Count();
        return result;
    }
}

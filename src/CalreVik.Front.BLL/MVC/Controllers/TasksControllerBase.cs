/*
 * Controller base for task lists. It turns tasks into grid rows the current user may read, drops
 * closed tasks from an id list, and deletes tasks with a notification for the result. Loading rows
 * first fetches the task-to-metadata links in one call, then the linked metadata instances
 * restricted to workflow states the user may read. It then reads the user's rights for the
 * selected roles and only then walks the tasks. Domain labels and pictures are cached in
 * dictionaries across the loop to reduce database calls.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Tasks;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Services.Tasks;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.Notification;

namespace CalreVik.Front.BLL.MVC.Controllers;

public class TasksControllerBase : CalreVikControllerBase
{
    /// <summary>
    /// Expects every task to have an Id; a task with none throws when the ids are collected.
    /// </summary>
    protected List<TaskGridItemViewModel> LoadTaskGridItemsFromTasks(List<Task> tasks)
    {
        // 1) Obtenir les metadataTasks pour chacune des tâches
        List<long> tasksId = tasks.Select(t => t.Id.Value).ToList();
        List<MetadataTask> metadataTasks = MetadataTaskService.GetAllMetadataTasksForTasks(tasksId);

        // 2) Obtenir les métadonnées associées aux tâches
        List<MetadataInstance> metadataInstances = GetMetadataForTasks(metadataTasks);

        // 3) Obtenir les droits de l'utilisateur courant
        INavigationRightsCache navigationRights = ActiveUserRightsProvider.GetNavigationRights(false);
        // Keeps only domain-role read rights whose role is among the roles currently selected in
        // the navigation context.
        List<DomainRoleMetadataRights> domainRoleMetadataRights = navigationRights.AllUserDomainRoleMetadataRights
            .Where(drmr =>
                NavigationContextManager.SelectedRoleIds.Contains(drmr.RoleId.Value) && drmr.AllowRead)
            .ToList();

        // 4) Obtenir les stateIds sur lesquels l'utilisateur a le droit de lecture
        List<long> allowedStateIds = WorkflowEngine.GetAllowedState(NavigationContextManager.User).ToList();
        
        // 5) Obtenir la liste des états pour chacun des combos états changement d'état
        Dictionary<long?, string> allStates = StateService.GetAll().ToDictionary(s => s.Id, s => s.DisplayColor);

        // Charger les images dans un dictionnaire pour clé l'id de la métadonnée .. moins d'appel base de données
        Dictionary<long, string> metadataPictureLabels = new Dictionary<long, string>();
        
        // Domain labels keyed by domain id, filled on first use so each domain label is computed
        // once per call.
        Dictionary<long, string> cache_metadataDomainLabels = new Dictionary<long, string>();
        
        List<TaskGridItemViewModel> userTasks = new List<TaskGridItemViewModel>();
        
        foreach (Task task in tasks)
        {
            TaskGridItemViewModel vm = new TaskGridItemViewModel();

            // A task without a link, or whose metadata was filtered out by state, yields a null
            // instance, and such tasks are skipped below.
            MetadataTask? metadataTask = metadataTasks.FirstOrDefault(mt => mt.TaskId == task.Id);
            MetadataInstance? metadataInstance = metadataInstances.FirstOrDefault(m => m.Id == metadataTask?.MetadataId);

            bool metadataInstanceRightAccess = MetadataInstanceRightAccessService.UserHasRightAccess(NavigationContextManager.User, metadataInstance, domainRoleMetadataRights, allowedStateIds, CalreVik.BLL.Services.Meta.MetadataInstances.RightAccess.MetadataInstanceRightAccessToCheckEnum.READ);

            // A row is built only for a readable, existing, non-deleted metadata instance.
            if (metadataInstanceRightAccess && metadataInstance != null && metadataInstance.IsDeleted == false)
            {
                vm.LoadUserTask(task, metadataInstance, AssignmentService, RoleService, StatesHistoryService, UserService, TaskStateService, UserPictureService);
                long? domainId = metadataInstance?.GetDomainId();
                // Assumes the instance has a domain id; the first task seen for a domain fills the
                // cache and later tasks reuse its label.
                if (!cache_metadataDomainLabels.TryGetValue(domainId!.Value, out var metadataDomainLabel))
                {
                    metadataDomainLabel = metadataInstance?.GetDomain().GetLabel();
                    cache_metadataDomainLabels.Add(domainId!.Value, metadataDomainLabel!);
                }
                
                vm.DomainLabel = metadataDomainLabel!;
                vm.MetadataInstanceLabel = metadataInstance?.GetMainLabel();
                vm.MetadataRedirectUrl = MetadataUrlProvider.ComputeRedirectUrl(metadataInstance, navigationRights, CalreVik.BLL.Services.NavigationUrl.MetadataRedirectionModes.PortalSheet);

                // Image -> utiliser le dictionnaire
                MetadataInstancePictureService.LoadMetadataTypePictureForMetadataInstance(ref vm, ref metadataPictureLabels, allStates, metadataInstance);
                
                // Rows without a main label or an assignment are dropped after being built.
                if (vm.MetadataInstanceLabel != null && vm.AssignmentEntity != null)
                    userTasks.Add(vm);
            }
        }

        return userTasks;
    }


    /// <summary>
    /// Returns the ids whose current state is not the task state named Closed; every id must have
    /// an entry in the current-state map, or the indexer throws.
    /// </summary>
    protected List<long> ExcludeClosedTask(List<long> taskIds)
    {
        // Charger les états actuels de toutes les tâches
        Dictionary<long, StatesHistory> currentTaskStates = StatesHistoryService.GetCurrentStateHistoriesForTasks(taskIds);

        // Récupérer l'état "Closed"
        TaskState closedTaskState = TaskStateService.GetByName("Closed");

        // Filtrer avec la liste des tâches ouvertes (task states != Closed)
        taskIds = taskIds.Where(tid => currentTaskStates[tid].TaskStateId != closedTaskState.Id).ToList();
        
        return taskIds;
    }

    /// <summary>
    /// Returns a success notification for DeleteListSuccess, an error notification for Error or
    /// NoRightToDeleteTask, and an empty list for any other result; the text comes from the enum
    /// description.
    /// </summary>
    protected List<UserNotification> DeleteTasks(List<long> taskIds)
    {
        UserNotification newNotification = null;
        List<UserNotification> userNotifications = new List<UserNotification>();

        INavigationRightsCache navigationRights = ActiveUserRightsProvider.GetNavigationRights(false);

        // Deletion is checked against the current user's navigation rights.
        TaskManagementResult tmr = MetadataTasksManagementService.DeleteList(taskIds, navigationRights);

        if (tmr.TaskManagementResultEnum == TaskManagementResultEnum.DeleteListSuccess)
        {
            newNotification = new UserNotification("success", tmr.TaskManagementResultEnum.GetDescription());
            userNotifications.Add(newNotification);
        }
        else if (tmr.TaskManagementResultEnum == TaskManagementResultEnum.Error || tmr.TaskManagementResultEnum == TaskManagementResultEnum.NoRightToDeleteTask)
        {
            newNotification = new UserNotification("error", tmr.TaskManagementResultEnum.GetDescription());
            userNotifications.Add(newNotification);
        }

        return userNotifications;
    }

    private List<MetadataInstance> GetMetadataForTasks(List<MetadataTask> metadataTasks)
    {
        // Collects distinct metadata ids from the links, so each instance is loaded once even if
        // several tasks point to it; every link must have a MetadataId.
        List<long> metadataIds = metadataTasks.Select(mt => mt.MetadataId!.Value).Distinct().ToList();

        List<MetadataInstance> metadataInstancesForTasks =
            MetadataInstanceService.GetByIdsFromDataBase(metadataIds, false);

        // Filter by allowed state only
        List<long> allowedStateIds = WorkflowEngine.GetAllowedState(NavigationContextManager.User).ToList();
        
        // Instances without a state are kept; instances with a state are kept only if it is among
        // those the user may read.
        List<MetadataInstance> allowedMetadataInstancesForTasks = metadataInstancesForTasks.Where(m =>
            !m.StateId.HasValue || allowedStateIds.Contains(m.StateId.Value)).ToList();
        
        return allowedMetadataInstancesForTasks;
    }
}

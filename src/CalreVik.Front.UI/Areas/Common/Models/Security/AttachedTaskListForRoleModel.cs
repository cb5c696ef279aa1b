/*
 * View models that list, per role, the tasks and workflows attached to it, each with a label, id
 * and link. RoleUsageViewModel groups the task lists and workflow lists, and each constructor that
 * holds lists starts them empty so views can enumerate them without null checks.
 */
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.Common.Models.Security
{
    public class AttachedTaskListForRoleModel
    {
        public AttachedTaskListForRoleModel()
        {
            Tasks = new List<TaskSimpleViewModel>();
        }

        public bool HasTaskManagementRights { get; set; }

        public string RoleLabel { get; set; }

        public List<TaskSimpleViewModel> Tasks { get; set; }
    }

    public class AttachedWorkflowListForRoleModel
    {
        public bool HasWorkflowCustomizationRights { get; set; }

        public string RoleLabel { get; set; }

        public List<WorkflowSimpleViewWithLinkViewModel> Workflows { get; set; }

        public AttachedWorkflowListForRoleModel()
        {
            Workflows = new List<WorkflowSimpleViewWithLinkViewModel>();
        }
    }

    public class RoleUsageViewModel
    {
        public List<AttachedTaskListForRoleModel> AssignedTasks { get; set; }
        public List<AttachedWorkflowListForRoleModel> AssignedWorkflows { get; set; }

        public RoleUsageViewModel()
        {
            AssignedTasks = new List<AttachedTaskListForRoleModel>();
            AssignedWorkflows = new List<AttachedWorkflowListForRoleModel>();
        }
    }

    public class TaskSimpleViewModel
    {
        public long TaskId { get; set; }

        public string TaskLabel { get; set; }

        public long MetadataId { get; set; }

        public string MetadataLabel { get; set; }

        /// <summary>
        /// Computed on each read; for TaskLabel "Import" and MetadataLabel "Orders" it yields
        /// "Import (Orders)", and a null part becomes empty text.
        /// </summary>
        public string DisplayLabel => TaskLabel + " (" + MetadataLabel + ")";

        public string TaskLink { get; set; }

        /// <summary>
        /// Copies the ids and labels from the task and the metadata instance; the link is stored as
        /// given, not built here. Both entities need an Id.
        /// </summary>
        public void Load(CalreVik.BLL.Core.Entities.Meta.MetadataInstance metadataInstance, CalreVik.BLL.Core.Entities.Tasks.Task task, string taskManagementUrl)
        {
            TaskId = task.Id.Value;
            TaskLabel = task.GetLabel();
            MetadataId = metadataInstance.Id.Value;
            MetadataLabel = metadataInstance.GetMainLabel();
            TaskLink = taskManagementUrl;
        }
    }

    public class WorkflowSimpleViewWithLinkViewModel
    {
        public string WorkflowLabel { get; set; }
        public long WorkflowId { get; set; }
        public string WorkflowLink { get; private set; }

        /// <summary>
        /// WorkflowLink is null until Load runs, and stays null if the URL helper finds no matching
        /// route.
        /// </summary>
        public bool HaveLink => WorkflowLink != null;

        public void Load(CalreVik.BLL.Core.Entities.Workflows.Workflow workflow, IUrlHelper urlHelper)
        {
            WorkflowId = workflow.Id.Value;
            WorkflowLabel = workflow.GetLabel();
            // Points to the WorkflowAction action of the Workflows controller in the
            // Administration area, with the workflow id as a route value.
            WorkflowLink = urlHelper.Action("WorkflowAction", "Workflows", new { Area = "Administration", id = workflow.Id });
        }
    }
}

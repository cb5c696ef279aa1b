/*
 * Builds one dashboard row for a metadata instance that was created or updated, adding personnel
 * and KPI flags and a user-time-zone action time to the shared field and tracking data. Load first
 * delegates to the base InnerLoad with all its services. It then reads the two flags from the
 * instance's field values, decides whether the row reports an update, and picks the matching
 * timestamp as ActionTime. The base class formats that value for display through
 * FormattedActionTime.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance;

namespace CalreVik.Front.UI.Areas.Dashboard.Models
{
    public class DashboardCreatedAndUpdatedMetadataInstancesViewModel : DashboardMetadataInstanceModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardCreatedAndUpdatedMetadataInstancesViewModel" /> class.
        /// </summary>
        /// <param name="fieldValueEvaluator">The field value evaluator.</param>
        public DashboardCreatedAndUpdatedMetadataInstancesViewModel(IFieldValueEvaluator fieldValueEvaluator)
            : base(fieldValueEvaluator)
        {
        }
        
        /// <summary>
        /// True only when the instance carries both an update time and an updating user id;
        /// otherwise the row is shown as a creation.
        /// </summary>
        public bool IsAnUpdate { get; set; }
        
        public bool IsPersonalData { get; set; }

        public bool IsKpiData { get; set; }
        /// <summary>
        /// Loads the specified metadata instance.
        /// </summary>
        /// <param name="metadataInstance">The metadata instance.</param>
        /// <param name="translationContext">The translation context.</param>
        /// <param name="userService">The user service.</param>
        /// <param name="navigationRights">The navigation rights.</param>
        /// <param name="navigationContext">The navigation context.</param>
        /// <param name="metadataInstanceService">The metadata instance service.</param>
        /// <param name="metadataUrlProvider">The metadata URL provider.</param>
        /// <param name="updateWorkflowService">The update workflow service.</param>
        public void Load(MetadataInstance metadataInstance,
            ITranslationContext translationContext,
            IUserService userService,
            INavigationRightsCache navigationRights,
            INavigationContextManager navigationContext,
            IMetadataInstanceService metadataInstanceService,
            IMetadataUrlProvider metadataUrlProvider,
            IUpdateWorkflowService updateWorkflowService,
            IMetadataInstanceHierarchyService metadataInstanceHierarchyService,
            IWorkflowEngine workflowEngine)
        {
            // Fills the inherited field, navigation and workflow data before the
            // dashboard-specific flags below are set.
            this.InnerLoad(metadataInstance, translationContext, userService, navigationRights, navigationContext, metadataInstanceService, metadataUrlProvider, updateWorkflowService, metadataInstanceHierarchyService, workflowEngine);
            this.IsPersonalData = metadataInstance.FieldValues.GetPersonnelDataFieldValue();
            this.IsKpiData = metadataInstance.FieldValues.GetKpiDataFieldValue();
            // Both values are needed: an instance with UpdateTime set but no UpdateUserId still
            // counts as a creation, so its creation time is used below.
            this.IsAnUpdate = metadataInstance.UpdateTime.HasValue && metadataInstance.UpdateUserId.HasValue;
            // Converts the chosen timestamp to the user's time zone; e.g. IsAnUpdate false picks
            // CreationTime, while a recorded update picks UpdateTime, which then replaces the
            // creation time entirely.
            this.ActionTime = this.IsAnUpdate ? DataTypeConversionManager.ConvertToTimeZoneUser(metadataInstance.UpdateTime) : DataTypeConversionManager.ConvertToTimeZoneUser(metadataInstance.CreationTime);
        }
    }
}

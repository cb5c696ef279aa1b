/*
 * Builds one dashboard row for a metadata instance that was created or updated. After the shared
 * base load, it flags personal and KPI data and decides whether the row shows an update or a
 * creation. It converts the matching timestamp to the user's time zone and picks a ranking icon.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Framework.Helpers;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.Dashboard.Models
{
    public class DashboardCreatedAndUpdatedMetadataInstancesViewModel : DashboardMetadataInstanceModelBase
    {
        public DashboardCreatedAndUpdatedMetadataInstancesViewModel(IFieldValueEvaluator fieldValueEvaluator, IHttpContextAccessor httpContextAccessor) : base(fieldValueEvaluator, httpContextAccessor)
        {
        }

        /// <summary>
        /// True when the row describes an update rather than a creation; set in Load.
        /// </summary>
        public bool IsAnUpdate { get; set; }

        public bool IsPersonalData { get; set; }

        public bool IsKpiData { get; set; }

        public string RankingIcon { get; set; }

        /// <summary>
        /// Calls InnerLoad with every service passed in, then sets this class's own properties from
        /// the instance.
        /// </summary>
        public void Load(MetadataInstance metadataInstance,
                        ITranslationContext translationContext,
                        IUserService userService,
                        INavigationRightsCache navigationRights,
                        INavigationContextManager navigationContext,
                        IMetadataInstanceService metadataInstanceService,
                        IMetadataUrlProvider metadataUrlProvider,
                        IUpdateWorkflowService updateWorkflowService,
                        IMetadataInstanceHierarchyService metadataInstanceHierarchyService,
                        IWorkflowEngine workflowEngine,
                        IValueListChoiceService valueListChoiceService)
        {
            InnerLoad(metadataInstance, translationContext, userService, navigationRights, navigationContext, metadataInstanceService, metadataUrlProvider, updateWorkflowService, metadataInstanceHierarchyService, workflowEngine, valueListChoiceService);

            IsPersonalData = metadataInstance.FieldValues.GetPersonalDataFieldValue();
            IsKpiData = metadataInstance.FieldValues.GetKpiDataFieldValue();

            // An instance counts as updated only when both the update time and the updating user
            // are set. For example, an UpdateTime with a null UpdateUserId is shown as a creation,
            // and ActionTime then takes CreationTime.
            IsAnUpdate = metadataInstance.UpdateTime.HasValue && metadataInstance.UpdateUserId.HasValue;
            ActionTime = IsAnUpdate ? DataTypeConversionManager.ConvertToTimeZoneUser(metadataInstance.UpdateTime) : DataTypeConversionManager.ConvertToTimeZoneUser(metadataInstance.CreationTime);

            // Types without ranking enabled leave RankingIcon null; otherwise the icon comes from
            // the field values, with the instance's deletion id passed along.
            RankingIcon = metadataInstance.MetadataType.EnableRanking ? metadataInstance.FieldValues.GetRankingIcon(metadataInstance.DeletionId) : null;
        }
    }
}

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.DataQuality;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.Meta.MetadataTypes;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Portal;
using CalreVik.BLL.Services.Tasks.TaskRight;
using CalreVik.BLL.Services.UserComments;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Front.BLL.Colors.MetadataTypeColor;
using CalreVik.Front.BLL.DependencyInjection.DataQualityPictures;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using CalreVik.Framework.Extensions;

namespace CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance
{
    /// <summary>
    /// ViewModel for Metadata instance summary.
    /// </summary>
    public class MetadataInstanceSummaryViewModel : MetadataInstanceActionViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MetadataInstanceSummaryViewModel"/> class.
        /// </summary>
        /// <param name="metadataTypeColorService">metadatatype color service</param>
        [ExcludeFromCodeCoverage] // This is set at the build. It won't change.
        public MetadataInstanceSummaryViewModel(IMetadataTypeColorService metadataTypeColorService, IWorkflowService workflowService, IPortalMenuService portalMenuService, IFieldValueEvaluator fieldValueEvaluator, UriGenerator uriGenerator, IMetadataTypePictureService metadataTypePictureService, IMetadataTypeManagementService metadataTypeManagementService, IUserCommentsRightService userCommentsRightService, IDataQualityRightService dataQualityRightService, IDataQualityReadoutService dataQualityReadoutService, ITaskRightService taskRightService)
            : base(metadataTypeColorService, workflowService, portalMenuService, fieldValueEvaluator, uriGenerator, metadataTypePictureService, metadataTypeManagementService, userCommentsRightService, dataQualityRightService, dataQualityReadoutService, taskRightService)
        { }

        /// <summary>
        /// Loads the specified instance.
        /// </summary>
        /// <param name="metadataInstance">The metadata instance.</param>
        /// <param name="metadataStructure">The metadata structure.</param>
        /// <param name="rolesToApply">The roles to apply to determine the consultation mode.</param>
        /// <param name="translationContext">The translation context.</param>
        /// <param name="userService">The user service.</param>
        /// <param name="navigationRightsCache">The navigation rights cache.</param>
        /// <param name="navigationContext">The navigation context.</param>
        /// <param name="dataQualityService">The data quality service.</param>
        /// <param name="dataQualityPictureService">The data quality picture service.</param>
        /// <param name="metadataInstanceService">Service for manipulating metadata instances</param>
        /// <param name="metadataUrlProvider">URL Provider service.</param>
        /// <param name="updateWorkflowService">The update workflow service.</param>
        /// <param name="metadataInstanceHierarchyService">The metadataInstance Hierarchy service.</param>
        /// <param name="workflowEngine">Workflow engine</param>
        /// <param name="hideEmptyFieldValues">flag to display empty field</param>
        /// <param name="initialMetadataInstance">The target metadata instance initially open in consultation.</param>
        [ExcludeFromCodeCoverage] // This is a wrapper around the parent method that has default parameter values. Nothing to test that was not already tested in the parent method.
        public void Load(CalreVik.BLL.Core.Entities.Meta.MetadataInstance metadataInstance, MetadataStructure metadataStructure, List<long> rolesToApply, ITranslationContext translationContext, IUserService userService, INavigationRightsCache navigationRightsCache, INavigationContextManager navigationContext, IDataQualityReadoutService dataQualityService, IDataQualityPictureService dataQualityPictureService, IMetadataInstanceService metadataInstanceService, IMetadataUrlProvider metadataUrlProvider, IUpdateWorkflowService updateWorkflowService, IMetadataInstanceHierarchyService metadataInstanceHierarchyService, IWorkflowEngine workflowEngine, bool hideEmptyFieldValues = false, CalreVik.BLL.Core.Entities.Meta.MetadataInstance initialMetadataInstance = null)
        {
            // ConsultationMode is read from this object and passed on, so it must be set before
            // Load is called.
            InnerLoad(metadataInstance, metadataStructure, rolesToApply, translationContext,
                userService, navigationRightsCache, navigationContext, dataQualityService, dataQualityPictureService,
                ConsultationMode, metadataInstanceService, metadataUrlProvider, updateWorkflowService, metadataInstanceHierarchyService,
                workflowEngine, hideEmptyFieldValues, initialMetadataInstance);
        }
    }
}

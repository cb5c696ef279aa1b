/*
 * Builds the summary view of a metadata instance. The constructor only passes its services on to
 * the action view model base, and Load forwards the instance, its structure, the roles and every
 * runtime service to the base InnerLoad. The inherited ConsultationMode value is inserted as the
 * mode, so a summary is always loaded in that mode, whatever its caller asks. The class keeps no
 * state or logic of its own beyond that choice.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.Meta.MetadataInstances.RightAccess;
using CalreVik.BLL.Services.Meta.MetadataTypes;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Portal;
using CalreVik.BLL.Services.Workflows.  WorkflowsEngine;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.Front.BLL.Colors.MetadataTypeColor;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Services.DataQuality;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Tasks.TaskRight;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance;

using MetadataInstance = CalreVik.BLL.Core.Entities.Meta.MetadataInstance;

public class MetadataInstanceSummaryViewModel : MetadataInstanceActionViewModel
{
    /// <summary>
    /// Takes every service the base class needs and hands them on in the same order, keeping none
    /// in fields of its own.
    /// </summary>
    public MetadataInstanceSummaryViewModel(IMetadataTypeColorService metadataTypeColorService,
        IWorkflowService workflowService,
        IPortalMenuService portalMenuService, IFieldValueEvaluator fieldValueEvaluator,
        UriGenerator uriGenerator,
        IMetadataTypePictureService metadataTypePictureService,
        IMetadataTypeManagementService metadataTypeManagementService,
        IDataQualityRightService dataQualityRightService,
        IDataQualityReadoutService dataQualityReadoutService,
        ITaskRightService taskRightService, IUserSecurityService userSecurityService,
        IHttpContextAccessor httpContextAccessor,
        IMetadataInstancePictureService metadataInstancePictureService)
        : base(metadataTypeColorService, workflowService, portalMenuService, fieldValueEvaluator,
            uriGenerator, metadataTypePictureService, metadataTypeManagementService,
            dataQualityRightService, dataQualityReadoutService, taskRightService, userSecurityService,
            httpContextAccessor, metadataInstancePictureService)
    {
    }

    /// <summary>
    /// Services used only while loading come in as parameters, not through the constructor.
    /// hideEmptyFieldValues defaults to false and initialMetadataInstance to null, so callers can
    /// leave both out.
    /// </summary>
    public void Load(MetadataInstance metadataInstance, MetadataStructure metadataStructure,
        List<long> rolesToApply, ITranslationContext translationContext,
        IUserService userService,
        INavigationRightsCache navigationRightsCache, INavigationContextManager navigationContext,
        IMetadataInstanceService metadataInstanceService,
        IMetadataUrlProvider metadataUrlProvider, IUpdateWorkflowService updateWorkflowService,
        IMetadataInstanceHierarchyService metadataInstanceHierarchyService,
        IWorkflowEngine workflowEngine, IValueListChoiceService valueListChoiceService,
        IMetadataInstanceRightAccessService metadataInstanceRightAccessService,
        bool hideEmptyFieldValues = false,
        MetadataInstance? initialMetadataInstance = null)
    {
        // The arguments must follow the order of the base signature; ConsultationMode comes
        // between the navigation context and the instance service, and the two optional values are
        // passed straight through.
        base.InnerLoad(metadataInstance, metadataStructure, rolesToApply,
            translationContext, userService,
            navigationRightsCache, navigationContext,
            ConsultationMode,
            metadataInstanceService,
            metadataUrlProvider,
            updateWorkflowService,
            metadataInstanceHierarchyService, workflowEngine,
            valueListChoiceService, metadataInstanceRightAccessService,
            hideEmptyFieldValues,
            initialMetadataInstance);
    }
}

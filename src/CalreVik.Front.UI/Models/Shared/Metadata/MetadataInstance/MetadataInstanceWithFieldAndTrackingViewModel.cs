/*
 * Adds field values, tracking details and access rights on top of the base header data. InnerLoad
 * first runs the base load, then the tracking load, and, only when a structure is given, loads
 * field values and works out read, edit and delete rights. The rights come from the structure's
 * field categories and from a type-level creation check that is resolved from the static
 * container. Without a structure, Rights keeps its initial, unset values.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Services.Meta.MetadataInstances.RightAccess;
using CalreVik.BLL.Services.Meta.MetadataTypes;
using CalreVik.BLL.Services.Meta.Structure;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance;

using MetadataInstance = CalreVik.BLL.Core.Entities.Meta.MetadataInstance;

public abstract class
    MetadataInstanceWithFieldAndTrackingViewModel : MetadataInstanceBaseInfosViewModel
{
    /// <summary>
    /// Kept here as well because the base field is private; it is null when the constructor without
    /// an evaluator is used.
    /// </summary>
    private readonly IFieldValueEvaluator _fieldValueEvaluator;

    protected MetadataInstanceWithFieldAndTrackingViewModel(
        IFieldValueEvaluator fieldValueEvaluator, IHttpContextAccessor httpContextAccessor)
        : base(fieldValueEvaluator, httpContextAccessor)
    {
        _fieldValueEvaluator = fieldValueEvaluator;
        // Both constructors create Rights, so it is never null after construction.
        Rights = new MetadataInstanceRightsViewModel();
    }

    /// <summary>
    /// Leaves the evaluator null in both classes, so InnerLoad on such an object fails at the base
    /// label evaluation.
    /// </summary>
    protected MetadataInstanceWithFieldAndTrackingViewModel(
        IHttpContextAccessor httpContextAccessor)
        : base(httpContextAccessor)
    {
        Rights = new MetadataInstanceRightsViewModel();
    }

    public MetadataInstanceRightsViewModel Rights { get; set; }
    public string RedirectUrl { get; set; }

    protected virtual void InnerLoad(MetadataInstance metadataInstance,
        MetadataStructure metadataStructure, ITranslationContext translationContext,
        IUserService userService, INavigationRightsCache navigationRights,
        INavigationContextManager navigationContext,
        IMetadataInstanceService metadataInstanceService, IMetadataUrlProvider metadataUrlProvider,
        IUpdateWorkflowService updateWorkflowService,
        IMetadataInstanceHierarchyService metadataInstanceHierarchyService,
        IWorkflowEngine workflowEngine, IValueListChoiceService valueListChoiceService,
        long? domainId, bool hideEmptyFieldValues = false)
    {
        // The base load runs first because it fills Id, domain and labels, which later steps and
        // views read.
        base.InnerLoad(metadataInstance);
        TrackingDetails.Load(metadataInstance, userService);
        // A null structure skips field values and rights; Rights then keeps the values of a fresh
        // MetadataInstanceRightsViewModel.
        if (metadataStructure != null)
        {
            // Resolved from the static container on each call, not injected.
            var metadataTypeManagementService =
                DependencyLocator.Container.Resolve<IMetadataTypeManagementService>();
            // The domainId parameter is passed here, while the edit check below uses the
            // instance's own domain.
            FieldValuesInfos.Load(metadataInstance, metadataStructure,
                translationContext, _fieldValueEvaluator, navigationRights,
                navigationContext, metadataInstanceService,
                metadataUrlProvider,
                updateWorkflowService,
                metadataInstanceHierarchyService,
                workflowEngine,
                valueListChoiceService,
                domainId, hideEmptyFieldValues);


            // Read right holds if at least one visible category allows reading; with no visible
            // categories the result is false.
            Rights.HaveReadRight = metadataStructure.FieldCategories
                .Where(x => x.FieldCategory.IsVisible)
                .Any(c => c.MetadataRights.AllowRead);
            // Edit right is the creation right for the type, checked against the active roles and
            // a one-item list with the instance's domain; GetDomainId() must not be null.
            Rights.HaveEditionRight =
                metadataTypeManagementService.CheckCreationRightsForMetadataType(
                    metadataStructure.MetadataType,
                    navigationRights, navigationRights.ActiveRolesId,
                    new List<long> { metadataInstance.GetDomainId().Value });
            // Delete right needs every visible, non-internal category to allow deleting. For
            // example one allowing and one forbidding gives false, and with no such categories All
            // returns true.
            Rights.HaveDeleteRight =
                metadataStructure.FieldCategories
                    .Where(x => x.FieldCategory.IsVisible && !x.FieldCategory.IsInternalCategory)
                    .All(c => c.MetadataRights.AllowDelete);
        }
    }
}

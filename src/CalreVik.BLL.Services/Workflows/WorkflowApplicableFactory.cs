/*
 * Maps workflow targets to the services that store them: a field value yields its metadata or
 * association instance, and a TargetWorkflowEnum selects the matching instance service. Save, bulk
 * save and delete are handed out as delegates, so callers get bound actions rather than the
 * services themselves. Save and bulk save go through the injected instance services, and the
 * metadata path also passes whether the licence service reports the AI search module as active.
 * Delete instead resolves a management service from a fresh Autofac lifetime scope and acts for
 * the current navigation user.
 */
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Core.Utilities;
using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
using CalreVik.BLL.Services.Licence;
using CalreVik.BLL.Services.Meta.MetadataInstances;
using CalreVik.Contracts.Constants.Workflows;
using CalreVik.Framework.DependencyInjection;

namespace CalreVik.BLL.Services.Workflows;

public class WorkflowApplicableFactory : IWorkflowApplicableFactory
{
    private readonly IMetadataInstanceService _metadataInstanceService;
    private readonly IAssociationInstanceService _associationInstanceService;
    private readonly INavigationContextManager _navigationContextManager;
    private readonly ILicenceManagementService _licenceManagementService;

    public WorkflowApplicableFactory(IMetadataInstanceService metadataInstanceService, 
        IAssociationInstanceService associationInstanceService,
        INavigationContextManager navigationContextManager,
        ILicenceManagementService licenceManagementService)
    {
        _metadataInstanceService = metadataInstanceService;
        _associationInstanceService = associationInstanceService;
        _navigationContextManager = navigationContextManager;
        _licenceManagementService = licenceManagementService;
    }
    
    /// <summary>
    /// Metadata is checked first, so a field value holding both yields its metadata instance. Null
    /// comes back when neither is set.
    /// </summary>
    public IWorkflowApplicable WorkflowApplicableOfFieldValue(FieldValue fieldValue)
    {
        if (fieldValue.Metadata != null)
            return fieldValue.Metadata;
        if (fieldValue.Association != null)
            return fieldValue.Association;
        return null;
    }

    /// <summary>
    /// Only MetadataInstance and AssociationInstance map to a service. Any other value falls
    /// through to null, which callers must handle.
    /// </summary>
    public IWorkflowApplicableService<IWorkflowApplicable> GetService(TargetWorkflowEnum targetWorkflowEnum)
    {
        switch (targetWorkflowEnum)
        {
            case TargetWorkflowEnum.MetadataInstance:
                return _metadataInstanceService;
            case TargetWorkflowEnum.AssociationInstance:
                return _associationInstanceService;
        }

        return null;
    }

    /// <summary>
    /// The returned delegate is bound to this instance, so it uses these injected services whenever
    /// it is later invoked.
    /// </summary>
    public Action<IWorkflowApplicable> GetSaveAction()
    {
        return GenericSave;
    }

    public Action<long, TargetWorkflowEnum> GetDeleteAction()
    {
        return GenericDelete;
    }

    public Action<List<IWorkflowApplicable>> GetSaveListAction()
    {
        return GenericSaveList;
    }

    private void GenericDelete(long id, TargetWorkflowEnum targetWorkflowEnum)
    {
        // Each delete runs in its own child scope, which is disposed when the using block ends.
        // The resolved management service therefore lives only for this one call.
        using (var lifetimeScope = DependencyLocator.Container.BeginLifetimeScope())
        {
            switch (targetWorkflowEnum)
            {
                case TargetWorkflowEnum.MetadataInstance:
                    var metadataInstanceManagementService =
                        lifetimeScope.Resolve<IMetadataInstanceManagementService>();
                    // Acts as the current navigation user and passes a fixed label string.
                    metadataInstanceManagementService.MetadataInstanceDeleteOnWorkflowTransitionAction(id,
                        _navigationContextManager.User, "Workflow");
                    return;
                case TargetWorkflowEnum.AssociationInstance:
                    var associationInstanceManagementService =
                        lifetimeScope.Resolve<IAssociationInstanceManagementService>();
                    associationInstanceManagementService.DeleteAssociationInstance(id,
                        _navigationContextManager.User);
                    return;
            }
        }
    }

    private void GenericSave(IWorkflowApplicable workflowApplicable)
    {
        // The target is derived from the entity itself. An entity matching neither case is not
        // saved, and no error is raised.
        switch (WorkflowHelper.GetTargetWorkflow(workflowApplicable))
        {
            case TargetWorkflowEnum.MetadataInstance:
                // The licence is checked on every save, so the AI search flag reflects the licence
                // at save time.
                _metadataInstanceService.Save((MetadataInstance)workflowApplicable, _licenceManagementService.AiSearchModuleIsActivate());
                return;
            case TargetWorkflowEnum.AssociationInstance:
                _associationInstanceService.Save((AssociationInstance)workflowApplicable);
                return;
        }
    }
    
    private void GenericSaveList(List<IWorkflowApplicable> workflowApplicables)
    {
        // A null or empty list returns without saving anything.
        if(workflowApplicables is not null && workflowApplicables.Any()){
            // Only the first element decides the target. Cast throws InvalidCastException if a
            // later element is of the other type.
            switch (WorkflowHelper.GetTargetWorkflow(workflowApplicables.FirstOrDefault()))
            {
                case TargetWorkflowEnum.MetadataInstance:
                    _metadataInstanceService.BulkSaveList(workflowApplicables.Cast<MetadataInstance>().ToList(),
                        _licenceManagementService.AiSearchModuleIsActivate());
                    return;
                case TargetWorkflowEnum.AssociationInstance:
                    _associationInstanceService.BulkSaveList(workflowApplicables.Cast<AssociationInstance>().ToList());
                    return;
            }
        }
    }
}

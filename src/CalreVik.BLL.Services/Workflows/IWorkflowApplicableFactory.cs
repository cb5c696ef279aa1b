/*
 * Declares access, by target workflow kind, to the service for workflow-applicable items, plus
 * delegates that save one item, save a list, or delete by id and target kind.
 */
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.Contracts.Constants.Workflows;

namespace CalreVik.BLL.Services.Workflows;

public interface IWorkflowApplicableFactory
{
    IWorkflowApplicableService<IWorkflowApplicable> GetService(TargetWorkflowEnum targetWorkflowEnum);

    Action<IWorkflowApplicable> GetSaveAction();

    Action<List<IWorkflowApplicable>> GetSaveListAction();

    Action<long, TargetWorkflowEnum> GetDeleteAction();

    IWorkflowApplicable WorkflowApplicableOfFieldValue(FieldValue fieldValue);
}

/// <summary>
/// Internal, so visible only within its assembly.
/// </summary>
internal enum WorkflowOperation
{
    Add,
    Update,
    Delete,
}

/*
 * Holds one workflow validation error: a workflow-specific error type, the generic error type, the
 * field concerned and optional format arguments. It builds its message from the workflow error
 * type.
 */
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Services.Workflows.WorkflowsValidation;

public class WorkflowModelError : IEntityModelError
{
    private readonly IUITranslationProvider _uiTranslationProvider;

    public WorkflowModelError(IUITranslationProvider uiTranslationProvider)
    {
        _uiTranslationProvider = uiTranslationProvider;
    }

    public WorkflowModelErrorEnum WorkflowErrorType { get; set; }
    public EntityModelErrorsEnum ErrorType { get; set; }
    public string Field { get; set; }
    public object[] Args { get; set; }
    public string GetMessage()
    {
        // A null Args gives the unformatted description. An empty array still goes through the
        // formatting path.
        if (Args == null)
        {
            return WorkflowErrorType.GetDescription();
        }

        return WorkflowErrorType.GetDescriptionFormat(Args);
    }
}

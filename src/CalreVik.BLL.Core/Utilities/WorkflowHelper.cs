/*
 * Maps a workflow-applicable object to the workflow target it belongs to, exposed as a public
 * static delegate field that is not readonly, so any caller can reassign it.
 */
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Contracts.Constants.Workflows;
using CalreVik.Framework.Exceptions.Technical;
using System;

namespace CalreVik.BLL.Core.Utilities
{
    public static class WorkflowHelper
    {
        public static Func<IWorkflowApplicable, TargetWorkflowEnum> GetTargetWorkflow = (IWorkflowApplicable workflowApplicable) =>
        {
            // Matching uses the exact runtime type, so a subclass of either entity falls through
            // to the exception.
            if (workflowApplicable.GetType() == typeof(MetadataInstance))
                return TargetWorkflowEnum.MetadataInstance;

            else if (workflowApplicable.GetType() == typeof(AssociationInstance))
                return TargetWorkflowEnum.AssociationInstance;

            throw new TechnicalException(TechnicalExceptionCodesEnum.PARAMETER_MISSING_OR_INVALID, "Unable to resolve IWorkflowApplicable");
        };
    }
}

using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Services.Abstractions.Common;

namespace CalreVik.BLL.Core.Services.Abstractions.Workflows
{
    /// <summary>
    /// Read service of the items a workflow applies to (metadata instances, association
    /// instances); covariant so that either service can be used as a service of IWorkflowApplicable.
    /// </summary>
    public interface IWorkflowApplicableService<out T> : IDataReadService<T> where T : IWorkflowApplicable
    {
    }
}

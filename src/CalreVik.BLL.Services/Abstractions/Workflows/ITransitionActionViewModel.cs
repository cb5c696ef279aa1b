/*
 * Declares the editable data of a workflow transition, with a nullable workflow id and arrival
 * state id.
 */
namespace CalreVik.BLL.Services.Abstractions.Workflows
{
    public interface ITransitionActionViewModel
    {
        long? Id { get; set; }
        string Label { get; set; }
        string Description { get; set; }
        bool IsStart { get; set; }
        long? WorkflowId { get; set; }
        long? ArrivalStateId { get; set; }
    }
}

/*
 * Declares the editable data of a workflow state: owning workflow, label, color, description,
 * start and final flags, and optional days before expiration.
 */
namespace CalreVik.BLL.Services.Abstractions.Workflows
{
    public interface IStateActionViewModel
    {
        long? Id { get; set; }
        long WorkflowId { get; set; }
        string Label { get; set; }
        string Color { get; set; }
        string Description { get; set; }
        bool IsStart { get; set; }
        bool IsFinal { get; set; }
        int? DaysBeforeExpiration { get; set; }
    }
}

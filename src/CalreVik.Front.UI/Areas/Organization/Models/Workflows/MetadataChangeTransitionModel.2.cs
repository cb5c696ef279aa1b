namespace CalreVik.Front.UI.Areas.Organization.Models.Workflows;

/// <summary>
/// Request model for executing a transition on a metadata instance.
/// </summary>
public class MetadataChangeTransitionModel
{
    /// <summary>
    /// Get or sets the identifier of the metadata instance.
    /// </summary>
    public long MetadataId { get; set; }

    /// <summary>
    /// Get or sets the identifier of the transition to execute.
    /// </summary>
    public long TransitionId { get; set; }
}

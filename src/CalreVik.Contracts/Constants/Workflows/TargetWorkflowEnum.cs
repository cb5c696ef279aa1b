namespace CalreVik.Contracts.Constants.Workflows;

/// <summary>
/// Without explicit values, MetadataInstance is 0; reordering members changes stored numeric
/// values.
/// </summary>
public enum TargetWorkflowEnum
{
    MetadataInstance,
    AssociationInstance,
    // Shorter names under which part of the code reads the same two targets.
    Metadata = MetadataInstance,
    Association = AssociationInstance,
}

/*
 * No explicit values are given, so MetadataInstance is 0 and AssociationInstance is 1.
 */
namespace CalreVik.Contracts.Constants.Workflows
{
    public enum TargetWorkflowEnum 
    {
        MetadataInstance,
        AssociationInstance
    }
}

/*
 * Carries a metadata id and a transition id as one bound request model.
 */
namespace CalreVik.Front.UI.Areas.Organization.Models.Workflows
{
    public class MetadataChangeTransitionModel
    {
        public long MetadataId { get; set; }
        public long TransitionId { get; set; }
    }
}

/*
 * Plain set of permission and feature flags for a metadata instance page. It holds no logic, and
 * each flag is filled by its caller.
 */
namespace CalreVik.Front.UI.Areas.Common.Models.Metadata
{
    public class MetadataInstanceRightsViewModel
    {
        public bool AllowHistory { get; set; }
        public bool HaveDeleteRight { get; set; }
        public bool AllowComments { get; set; }
        public bool ShowDataQuality { get; set; }
        public bool HaveReadRight { get; set; }
        public bool HaveEditionRight { get; set; }
        public bool CreateAndAssignTasks { get; set; }
        public bool ReadTasks { get; set; }
    }
}

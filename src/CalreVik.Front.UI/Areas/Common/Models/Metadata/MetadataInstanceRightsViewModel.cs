/*
 * Carries one metadata instance's rights and feature switches, covering history, comments, data
 * quality, tasks, deletion and restore, with no logic of its own.
 */
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.Common.Models.Metadata
{
    /// <summary>
    /// Plain flags filled by the caller. Each one is false until set.
    /// </summary>
    public class MetadataInstanceRightsViewModel
    {
        public MetadataInstanceRightsViewModel()
        {
        }

        public bool AllowHistory { get; set; }

        public bool HaveDeleteRight { get; set; }

        public bool AllowComments { get; set; }

        public bool ShowDataQuality { get; set; }

        /// <summary>
        /// Read and edition rights are separate flags that nothing here links, so a caller granting
        /// edition must also set HaveReadRight.
        /// </summary>
        public bool HaveReadRight { get; set; }

        public bool HaveEditionRight { get; set; }

        public bool CreateAndAssignTasks { get; set; }

        public bool ReadTasks { get; set; }
        
        public bool HasRestoreMetadataRight { get; set; }
    }
}

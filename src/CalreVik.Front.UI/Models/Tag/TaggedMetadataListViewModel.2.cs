#region Using directives

using CalreVik.Front.BLL.MVC.Models;
using CalreVik.BLL.Core.Entities.Meta;

#endregion Using directives

namespace CalreVik.Front.UI.Models.Tag
{
    /// <summary>
    /// The page for metadata tagged with one tag. The controller and action labels tie this model
    /// to Tag/Index.
    /// </summary>
    public class TaggedMetadataListViewModel : CalreVikViewModelBase
    {
        public TaggedMetadataListViewModel ()
        {           
            // These labels identify the page for the shared view-model base, so they must match
            // the actual controller and action names.
            ControllerLabel = "Tag";
            ActionLabel = "Index";

            DisplayingHelp = true;
            DisplayingUserProfileButton = true;
        }

        public string TagLabel { get; set; }

        public string TagDescription { get; set; }


        public string CloseRedirectUrl { get; set; }

        public long TagId { get; set; }

        public string Breadcrumb { get; set; }

        /// <summary>
        /// True if the current user has the right to assign this tag to metadata instances
        /// </summary>
        public bool HasAssignmentRights { get; set; }
    }
}

/*
 * Page model for the list of metadata carrying one tag: the constructor points the shared page
 * base at the Tag controller's Index action with help and the profile button shown, and the
 * properties hold the tag, breadcrumb, rights and close link.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.Front.BLL.MVC.Models;
using Microsoft.AspNetCore.Http;



namespace CalreVik.Front.UI.Models.Tag
{
	public class TaggedMetadataListViewModel : CalreVikViewModelBase
    {
		public TaggedMetadataListViewModel(IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
        {
			ControllerLabel = "Tag";
			ActionLabel = "Index";
			DisplayingHelp = true;
			DisplayingUserProfileButton = true;
		}

		public string TagLabel { get; set; }
		public string? TagDescription { get; set; }
		public long TagId { get; set; }
		public string Breadcrumb { get; set; }
		public bool HasAssignmentRights { get; set; }

        public string CloseRedirectUrl { get; set; }
	}
}

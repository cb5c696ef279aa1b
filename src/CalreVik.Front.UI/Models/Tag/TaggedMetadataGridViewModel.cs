/*
 * One grid row for a metadata instance under a tag. Load fills the label, id and type label from
 * the instance and asks the URL provider for a read-mode link, given the user's navigation rights;
 * state color, picture and assignment rights are left for the caller to set.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.NavigationUrl;



namespace CalreVik.Front.UI.Models.Tag
{
	public class TaggedMetadataGridViewModel
	{
		public string MetadataLabel { get; set; }
		public string MetadataTypeLabel { get; set; }
		public string RedirectUrl { get; set; }
		public long Id { get; set; }

		public string? StateColor { get; set; }

		public string MetadataTypePicture { get; set; }
		public bool HasAssignmentRights { get; set; }

		public void Load(MetadataInstance metadata, INavigationRightsCache rights, IMetadataUrlProvider metadataUrlProvider)
		{
            MetadataLabel = metadata.GetMainLabel();
			Id = metadata.Id.Value;
			MetadataTypeLabel = metadata.MetadataType.GetLabel();
            RedirectUrl = metadataUrlProvider.ComputeRedirectUrl(metadata, rights, MetadataRedirectionModes.Read);
		}
	}
}

/*
 * Association list model tied to one metadata instance; the static copier builds it from a plain
 * list model.
 */
using CalreVik.Front.UI.Areas.Api.Models.AssociationDefinition;

namespace CalreVik.Front.UI.Areas.Api.Models.Metadata
{
	public class ApiMetadataWithAssociationListModel : ApiAssociationListModel
	{
		public long MetadataInstanceId { get; set; }

		// Methods
		public static ApiMetadataWithAssociationListModel CopyToApiMetadataWithAssociationListModel(ApiAssociationListModel origin)
		{
			// Copies the paging counts and instances only; MetadataInstanceId keeps its default of
			// 0 until the caller sets it.
			return new ApiMetadataWithAssociationListModel()
			{
				NumberOfPages = origin.NumberOfPages,
				NumberOfAssociation = origin.NumberOfAssociation,
				AssociationInstances = origin.AssociationInstances
			};
		}
	}
}

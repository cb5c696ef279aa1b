/*
 * Pairs a tag-assignment result code with the metadata ID it concerns.
 */
namespace CalreVik.BLL.Services.Tags.Results
{
	public class TagAssignmentResult
	{
		public TagAssignmentResultEnum Result { get; set; }
		public long MetadataId { get; set; }
	}
}

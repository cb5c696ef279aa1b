/*
 * Holds the data shown on one metadata card. Score starts at 0.0, but it can be set to null.
 */
namespace CalreVik.Front.UI.Models.Shared.Abstraction
{
	public class MetadataCardViewModel
	{
		public long? MetadataId {get; set;}
		public long? DomainId { get; set; } 
		public long MetadataTypeId { get; set; } 
		public string Label { get; set; }
		public long MetadataCategoryId { get; set; }
		public double? Score { get; set; }= 0.0;
	}
}

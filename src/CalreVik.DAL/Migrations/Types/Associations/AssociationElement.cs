/*
 * Pairs a metadata record with an association link termination record. Both are fixed at
 * construction and exposed through get-only properties.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Types.Associations
{
	public class AssociationElement
	{
		public AssociationElement( MetadataRecord metadata, AssociationLinkTerminationsRecord linkTermination )
		{
			Metadata = metadata;
			LinkTermination = linkTermination;
		}

		public MetadataRecord Metadata
		{ get; }

		public AssociationLinkTerminationsRecord LinkTermination
		{ get; }
	}
}

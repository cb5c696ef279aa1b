/*
 * Pairs a metadata type record with an association link termination record. Both are set once in
 * the constructor and can only be read afterwards.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Types.Associations
{
	public class AssociationDefinitionElement
	{
		public AssociationDefinitionElement(MetadataTypesRecord metadataType, AssociationLinkTerminationsRecord linkTermination)
		{
			this.MetadataType = metadataType;
			this.LinkTermination = linkTermination;
		}
		public MetadataTypesRecord MetadataType
		{
			get;
		}
		public AssociationLinkTerminationsRecord LinkTermination
		{
			get;
		}
	}
}

/*
 * Pairs one element of an association definition with the mapping rule for that element's
 * metadata.
 */
using CalreVik.BLL.Core.Entities.Associations;

namespace CalreVik.BLL.Services.ImportExportCommon.Mapping.GenericMapping
{
    public class AssociationElementDefinitionMappingRule
    {
        public AssociationElementDefinition Element { get; set; }

        public MetadataMappingRule Metadata { get; set; }

    }
}

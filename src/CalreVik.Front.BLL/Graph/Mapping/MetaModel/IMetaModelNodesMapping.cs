/*
 * Contract mapping one metadata type to one meta model graph node.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.BLL.Graph.Model.Common;

namespace CalreVik.Front.BLL.Graph.Mapping.MetaModel;

public interface IMetaModelNodesMapping
{
    GraphNodeModel GetMetadataTypeNode(MetadataType metadatType);
}

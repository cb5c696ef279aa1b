/*
 * Maps one metadata type to one node of the meta model graph.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.BLL.Graph.Model.Common;

namespace CalreVik.Front.BLL.Graph.Mapping.MetaModel
{
    public interface IMetaModelNodesMapping
    {
        GraphNodeModel GetMetadataTypeNode(MetadataType metadatType);
    }
}

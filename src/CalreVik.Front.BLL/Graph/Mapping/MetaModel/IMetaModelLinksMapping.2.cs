/*
 * Maps one association definition to one link of the meta model graph.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.Front.BLL.Graph.Model.Common;

namespace CalreVik.Front.BLL.Graph.Mapping.MetaModel
{
    public interface IMetaModelLinksMapping
    {
        GraphLinkModel GetAssociationDefinitionLink(AssociationDefinition associationDefinition);
    }
}

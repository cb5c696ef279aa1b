/*
 * Contract mapping one association definition to one graph link for the meta model diagram.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.Front.BLL.Graph.Model.Common;

namespace CalreVik.Front.BLL.Graph.Mapping.MetaModel;

public interface IMetaModelLinksMapping
{
    GraphLinkModel GetAssociationDefinitionLink(AssociationDefinition associationDefinition);
}

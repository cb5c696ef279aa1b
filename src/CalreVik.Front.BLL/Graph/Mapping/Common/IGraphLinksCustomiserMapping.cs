/*
 * Contract that takes a graph link and an association link type and returns a GraphLinkModel.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.Front.BLL.Graph.Model.Common;

namespace CalreVik.Front.BLL.Graph.Mapping.Common;

public interface IGraphLinksCustomiserMapping
{
    GraphLinkModel LoadFromAssociationLinkType(GraphLinkModel link, AssociationLinkType linkType);
}

using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.Front.BLL.Graph.Model.Common;

namespace CalreVik.Front.BLL.Graph.Mapping.Common
{
    /// <summary>
    ///     Interface for manipulating GraphLink element
    /// </summary>
    public interface IGraphLinksCustomiserMapping
    {
        /// <summary>
        ///     Customise graph link with informations from an AssociationLinkType
        /// </summary>
        /// <param name="link">Graph link to enhance</param>
        /// <param name="linkType">AssociationLinkType containing additionnal information</param>
        /// <returns>Graph link</returns>
        GraphLinkModel LoadFromAssociationLinkType(GraphLinkModel link, AssociationLinkType linkType);
    }
}

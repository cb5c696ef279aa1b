/*
 * Styles a graph link according to its association link type. LoadFromAssociationLinkType switches
 * on the type's internal name and calls one of three private customisers. Each customiser
 * overwrites the link's cap colours and shapes, line colour, dash style and LinkType string on the
 * object passed in. The caller gets back that same object with its link type id set.
 */
using CalreVik.Front.BLL.Graph.Model.Common;
using CalreVik.BLL.Core.Entities.Associations;
using NLog;

namespace CalreVik.Front.BLL.Graph.Mapping.Common
{
    public class GraphLinksCustomiserMapping : IGraphLinksCustomiserMapping
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public GraphLinkModel LoadFromAssociationLinkType(GraphLinkModel link, AssociationLinkType linkType)
        {
            // The match on InternalName is exact and case-sensitive. Any other name leaves the
            // visual fields untouched and only logs a warning with the label, internal name and
            // id.
            switch (linkType.InternalName)
            {
                case "ParentChild": CustomizeParentChildLink(link);
                    break;
                                
                case "SourceTarget": CustomizeSourceTargetLink(link);
                    break;

                case "Neutral": CustomizeParentNeutral(link);
                    break;

                default:  Logger.Warn("Unable to load the customization of a link of type " + linkType.GetLabel() + ". InternalName : " + linkType.InternalName + "| Id : " + linkType.Id.ToString());
                    break;
            }

            // This runs after the switch, so every link gets its type id, even one of an
            // unrecognised type.
            link.LinkTypeId = linkType.Id.Value;

            return link;
        }

        /// <summary>
        /// Parent-child links are drawn as black dashed lines with an arrow at the start and no end
        /// cap.
        /// </summary>
        private void CustomizeParentChildLink(GraphLinkModel link)
        {
            link.StartCapColor = "#000000";
            link.StartCapShape = "ArrowEnd";
            link.Color = "#000000";
            link.Style = "dash";
            link.EndCapColor = "#000000";
            link.EndCapShape = "none";

            link.LinkType = "ParentChild";
        }

        /// <summary>
        /// Source-target links show a red filled circle at the start and a green one at the end, on
        /// a solid black line.
        /// </summary>
        private void CustomizeSourceTargetLink(GraphLinkModel link)
        {
            link.StartCapColor = "#FF0000";
            link.StartCapShape = "FilledCircle";
            link.Color = "#000000";
            link.Style = "solid";
            link.EndCapColor = "#00FF00";
            link.EndCapShape = "FilledCircle";
            link.LinkType = "SourceTarget";
        }

        /// <summary>
        /// Neutral links get blue filled-circle caps at both ends, on a solid black line.
        /// </summary>
        private void CustomizeParentNeutral(GraphLinkModel link)
        {
            link.StartCapColor = "#0000FF";
            link.StartCapShape = "FilledCircle";
            link.Color = "#000000";
            link.Style = "solid";
            link.EndCapColor = "#0000FF";
            link.EndCapShape = "FilledCircle";
            link.LinkType = "Neutral";
        }
    }
}

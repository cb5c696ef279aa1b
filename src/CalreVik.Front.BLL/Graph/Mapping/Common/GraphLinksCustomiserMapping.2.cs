/*
 * Applies the display style of a graph link according to the internal name of its association link
 * type. Each known type sets the same group of properties on the model: cap colors and shapes,
 * line color, line style and a type string. The model is changed in place and also returned.
 */
using System.Net.Mime;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.Front.BLL.Graph.Model.Common;
using NLog;

namespace CalreVik.Front.BLL.Graph.Mapping.Common
{
    public  class GraphLinksCustomiserMapping : IGraphLinksCustomiserMapping
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        
        /// <summary>
        ///     <see cref="IGraphLinksCustomiserMapping.LoadFromAssociationLinkType"/>
        /// </summary>
        public GraphLinkModel LoadFromAssociationLinkType(GraphLinkModel link, AssociationLinkType linkType)
        {
            // The match is exact and case-sensitive; any other internal name only logs a warning
            // and leaves the style properties as they were.
            switch (linkType.InternalName)
            {
                case "ParentChild":
                    CustomizeParentChildLink(link);
                    break;
                case "SourceTarget":
                    CustomizeSourceTargetLink(link);
                    break;
                case "Neutral":
                    CustomizeParentNeutral(link);
                    break;
                default:
                    Logger.Warn("Unable to load the customization of a link of type "+ linkType.GetLabel()+ ". InternalName : "+linkType.InternalName+"| Id : "+ linkType.Id);
                    break;
            }

            // Runs for every type, known or not; Id must have a value, otherwise .Value throws
            // InvalidOperationException.
            link.LinkTypeId = linkType.Id!.Value;
            return link;
        }

        private void CustomizeParentChildLink(GraphLinkModel link)
        {
            // Parent-child links are black and dashed, with an ArrowEnd shape at the start and no
            // cap at the end.
            link.StartCapColor = "#000000";
            link.StartCapShape = "ArrowEnd";
            link.Color = "#000000";
            link.Style = "dash";
            link.EndCapColor = "#000000";
            link.EndCapShape = "none";
            link.LinkType = "ParentChild";
        }
        
        private void CustomizeSourceTargetLink(GraphLinkModel link)
        {
            // Source-target links are solid, with a red filled circle at the start and a green one
            // at the end, so the direction shows.
            link.StartCapColor = "#FF0000";
            link.StartCapShape = "FilledCircle";
            link.Color = "#000000";
            link.Style = "solid";
            link.EndCapColor = "#00FF00";
            link.EndCapShape = "FilledCircle";
            link.LinkType = "SourceTarget";
        }
        
        private void CustomizeParentNeutral(GraphLinkModel link)
        {
            // Neutral links carry the same blue filled circle at both ends, so the two ends look
            // alike.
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

using CalreVik.BLL.Core.Entities.Users;
using CalreVik.Front.BLL.Graph.Model.Common;
using System.Collections.Generic;

namespace CalreVik.Front.BLL.Graph.Services
{
    /// <summary>
    ///     Defines graph loading service for impact analysis
    /// </summary>
    public interface IImpactAnalysisGraphLoadingService
    {
        /// <summary>
        /// Search the context's graph model for impact analysis.
        /// </summary>
        /// <param name="metadataId">Meta-data instance identifier</param>
        /// <param name="metadataTypeIds">List of desired meta-data type's identifier</param>
        /// <param name="user">User with extended infos</param>
        /// <param name="searchDirection">Desired search direction in association between each meta-data involved in our search</param>
        /// <param name="deepness">Desired search deepness (max 5)</param>
        /// <param name="displayLegend">Display the legend</param>
        /// <param name="limitChildren">Limits the number of loaded (children) nodes</param>
        /// <param name="isNewImpactAnalysis">Define if it's the new or old impact analysis</param>
        /// <returns>Graph model with nodes and links which contain display informations</returns>
        GraphModel GetGraph(long metadataId, List<long> metadataTypeIds, IUserExtendedInfos user, string searchDirection = null, short deepness = 5, bool displayLegend = true, short? limitChildren = default, bool isNewImpactAnalysis = false);

        /// <summary>
        /// Search the context's graph model for impact analysis.
        /// </summary>
        /// <param name="metadataId">Meta-data instance identifier</param>
        /// <param name="deepness">Desired search deepness (max 5)</param>
        /// <param name="user">User with extended infos</param>
        /// <param name="displayLegend">Display the legend</param>
        /// <returns>Graph model with nodes and links which contain display informations</returns>
        GraphModel GetGraph(long metadataId, short deepness, IUserExtendedInfos user, bool displayLegend = true);

        /// <summary>
        /// Search the context's graph model for a meta-data group for impact analysis.
        /// </summary>
        /// <param name="metadataInstanceIds">List of meta-data instance id in the node</param>
        /// <param name="metadataTypeIds">List of desired meta-data type's identifier</param>
        /// <param name="linkType">Link type (prev or after)</param>
        /// <param name="attachedMetadataId">Parent meta-data instance identifier</param>
        /// <param name="searchDirection">Search direction (source or target)</param>
        /// <param name="gojsImpactAnalysis">Chek if it's from gojs impact analyis or from the previous impact analysis</param>
        /// <param name="user">User with extended infos</param>
        /// <returns>Graph model with nodes and links which contain display informations for the new node</returns>
        GraphModel GetNodeAndLinksForMetadataGroupNode(List<long> metadataInstanceIds, List<long> metadataTypeIds,
            string linkType, long attachedMetadataId, string searchDirection, bool gojsImpactAnalysis, IUserExtendedInfos user);
    }
}

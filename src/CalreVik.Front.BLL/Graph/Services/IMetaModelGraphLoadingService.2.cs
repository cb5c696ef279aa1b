using CalreVik.Front.BLL.Graph.Model.Common;
using System.Collections.Generic;

namespace CalreVik.Front.BLL.Graph.Services
{
    /// <summary>
    ///     Defines graph loading service for meta model
    /// </summary>
    public interface IMetaModelGraphLoadingService
    {
        /// <summary>
        /// Return the context's graph model for the Meta Model.
        /// </summary>
        /// <returns>Graph model with nodes and links which contain display informations</returns>
        GraphModel GetGraph();

        /// <summary>
        /// Return the context's filtered graph model for the Meta Model.
        /// </summary>
        /// <param name="metadataTypeIds">List of desired types</param>
        /// <returns>Graph model with nodes and links which contain display informations</returns>
        GraphModel GetGraph(List<long> metadataTypeIds);
    }
}

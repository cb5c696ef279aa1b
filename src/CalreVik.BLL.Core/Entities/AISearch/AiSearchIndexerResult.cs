using CalreVik.Contracts.Constants.AISearch;
using System;

namespace CalreVik.BLL.Core.Entities.AISearch
{
    /// <summary>
    /// Class providing the result of the Ai Search indexer process
    /// </summary>
    public class AiSearchIndexerResult
    {

        /// <summary>
        /// Consctructor
        /// </summary>
        public AiSearchIndexerResult()
        {

        }

        /// <summary>
        /// The global result enum
        /// </summary>
        public AiSearchIndexerResultEnum Result { get; set; }

        /// <summary>
        /// An exception that likely occured spotting an error creating the collection
        /// </summary>
        public Exception Exception { get; set; }

        /// <summary>
        /// Flaging the operation being in error
        /// </summary>
        public bool OperationInError { get { return this.Result==AiSearchIndexerResultEnum.AzureError; } }
    }
}

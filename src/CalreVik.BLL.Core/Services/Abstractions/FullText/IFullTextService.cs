using CalreVik.BLL.Core.Entities.FullTextSearch;
using System.Data;

namespace CalreVik.BLL.Core.Services.Abstractions.FullText
{
    /// <summary>
    /// Service for working with full text search.
    /// </summary>
    public interface IFullTextService
    {
        /// <summary>
        /// Returns data table of search results
        /// </summary>
        /// <param name="parameters">Full text search parameters</param>
        /// <returns>The <see cref="DataTableCollection"/>.</returns>
        DataTableCollection Search(FullTextSearchListParameters parameters);

        /// <summary>
        /// Recomposes search for field value.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        void RecomposeFieldValue(FullTextFieldValueListParameters parameters);
    }
}

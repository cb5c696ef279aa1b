using Azure;
using Azure.Search.Documents.Indexes.Models;
using Azure.Search.Documents.Models;
using OpenAI.Embeddings;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalreVik.Framework.DAL.AISearch
{
    /// <summary>
    /// Access to the Azure AI Search index of field values, its synonym map and the embedding
    /// client.
    /// </summary>
    public interface IAiSearchService
    {
        EmbeddingClient GetEmbeddingClient();

        Task<Response<SearchResults<IndexedFieldValue>>> SearchAsync(string text, QueryLanguage queryLanguage, string filter);

        bool CheckSearchIndexExists();

        SearchIndex GetSearchIndex();

        /// <summary>
        /// Creates the index, or updates it, with the fields of IndexedFieldValue.
        /// </summary>
        void SetIndex();

        IEnumerable<SynonymMap> GetAllSynonymsMap();

        SynonymMap GetSynonymsMap(string synonymsMapName);

        void DeleteSynonymsMap(SynonymMap synonymMap);

        /// <summary>
        /// Writes the configured synonym map (one rule per line); with overwrite false an existing
        /// map is kept.
        /// </summary>
        void SetSynonymsMap(string synonyms, bool overwrite = true);

        /// <summary>
        /// Adds the documents to the index, replacing those with the same id.
        /// </summary>
        void UploadDocuments(IEnumerable<IndexedFieldValue> documents);

        /// <summary>
        /// Removes the documents with these ids from the index.
        /// </summary>
        void DeleteDocuments(IEnumerable<string> ids);
    }
}

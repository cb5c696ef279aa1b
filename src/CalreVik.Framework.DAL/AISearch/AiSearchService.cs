/*
 * Wraps Azure AI Search and an OpenAI embedding client around one index of field values. Each call
 * builds its clients afresh through Setting, so the endpoint, key, index name and synonym map name
 * are read from configuration every time. SetIndex defines the index: the full-text field is tied
 * to the synonym map that SetSynonymsMap writes under the same setting name, and the vector field
 * uses HNSW. Documents are merged or uploaded and deleted by id, and SearchAsync runs text queries
 * with an optional filter.
 */
using Azure;
using Azure.Search.Documents;
using Azure.Search.Documents.Indexes;
using Azure.Search.Documents.Indexes.Models;
using Azure.Search.Documents.Models;
using CalreVik.Contracts.Constants;
using CalreVik.Framework.SettingsFile;
using Microsoft.Extensions.Options;
using OpenAI;
using OpenAI.Embeddings;
using System;
using System.ClientModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CalreVik.Framework.DAL.AISearch
{
    /// <summary>
    /// Azure AI Search and OpenAI clients built from the AiSearch section of the application
    /// configuration (keys of SettingConsts). Settings are read on each call, so a missing section
    /// only fails the calls that need it.
    /// </summary>
    public class AiSearchService : IAiSearchService
    {
        /// <summary>
        /// The model of the 3072-dimension embeddings that the vectorization requests.
        /// </summary>
        private const string EmbeddingModel = "text-embedding-3-large";

        /// <summary>
        /// Must equal the length of the vectors stored in the Vector field; SetIndex uses it as
        /// that field's dimension count.
        /// </summary>
        private const int EmbeddingDimensions = 3072;

        /// <summary>
        /// The same name labels the HNSW algorithm configuration and the vector field's
        /// configuration, which is how the field is tied to that algorithm.
        /// </summary>
        private const string VectorConfiguration = "vector-hnsw";

        private readonly IOptions<ApplicationConfigurationObject> _configuration;

        public AiSearchService(IOptions<ApplicationConfigurationObject> configuration)
        {
            _configuration = configuration;
        }

        /// <summary>
        /// Throws InvalidOperationException when the options, the AiSearch section or the key is
        /// missing, or when the value is null or empty, so the call fails here before any client is
        /// built.
        /// </summary>
        private string Setting(string name)
        {
            if (_configuration?.Value?.AiSearch == null || !_configuration.Value.AiSearch.TryGetValue(name, out var value) || string.IsNullOrEmpty(value))
                throw new InvalidOperationException($"The AiSearch setting {name} is not configured");
            return value;
        }

        /// <summary>
        /// A new index client is built on every call, with the endpoint and API key read from
        /// settings.
        /// </summary>
        private SearchIndexClient GetIndexClient()
        {
            return new SearchIndexClient(new Uri(Setting(SettingConsts.AiSearchEndPointSettingName)), new AzureKeyCredential(Setting(SettingConsts.AiSearchApiKeySettingName)));
        }

        /// <summary>
        /// The model is fixed to the embedding model constant; only the key and the endpoint come
        /// from settings.
        /// </summary>
        public EmbeddingClient GetEmbeddingClient()
        {
            return new EmbeddingClient(EmbeddingModel, new ApiKeyCredential(Setting(SettingConsts.OpenAiApiKeySettingName)),
                new OpenAIClientOptions { Endpoint = new Uri(Setting(SettingConsts.OpenAiEndPointSettingName)) });
        }

        public Task<Response<SearchResults<IndexedFieldValue>>> SearchAsync(string text, QueryLanguage queryLanguage, string filter)
        {
            // A null or empty filter is left unset, so the search covers the whole index.
            var options = new SearchOptions { QueryLanguage = queryLanguage };
            if (!string.IsNullOrEmpty(filter))
                options.Filter = filter;

            return GetSearchClient().SearchAsync<IndexedFieldValue>(text, options);
        }

        public bool CheckSearchIndexExists()
        {
            var indexName = Setting(SettingConsts.AiSearchIndexSettingName);
            // Lists all index names and compares them with the configured name by exact string
            // match.
            return GetIndexClient().GetIndexNames().Any(n => n == indexName);
        }

        public SearchIndex GetSearchIndex()
        {
            return GetIndexClient().GetIndex(Setting(SettingConsts.AiSearchIndexSettingName)).Value;
        }

        public void SetIndex()
        {
            var synonymMapName = Setting(SettingConsts.AiSearchIndexDataSynonymSettingName);
            var fullText = new SearchableField(nameof(IndexedFieldValue.FullTextComputedValue));
            fullText.SynonymMapNames.Add(synonymMapName);

            var index = new SearchIndex(Setting(SettingConsts.AiSearchIndexSettingName))
            {
                Fields =
                {
                    new SimpleField(nameof(IndexedFieldValue.id), SearchFieldDataType.String) { IsKey = true },
                    new SimpleField(nameof(IndexedFieldValue.FieldValueId), SearchFieldDataType.Int64) { IsFilterable = true },
                    new SimpleField(nameof(IndexedFieldValue.MetadataId), SearchFieldDataType.Int64) { IsFilterable = true },
                    new SimpleField(nameof(IndexedFieldValue.FieldId), SearchFieldDataType.Int64) { IsFilterable = true },
                    new SimpleField(nameof(IndexedFieldValue.MetadataTypeId), SearchFieldDataType.Int64) { IsFilterable = true },
                    new SimpleField(nameof(IndexedFieldValue.LanguageId), SearchFieldDataType.Int64) { IsFilterable = true },
                    fullText,
                    new SearchField(nameof(IndexedFieldValue.Vector), SearchFieldDataType.Collection(SearchFieldDataType.Single))
                    {
                        IsSearchable = true, VectorSearchDimensions = EmbeddingDimensions, VectorSearchConfiguration = VectorConfiguration
                    },
                },
                VectorSearch = new VectorSearch { AlgorithmConfigurations = { new HnswVectorSearchAlgorithmConfiguration(VectorConfiguration) } }
            };

            // Creates the index, or replaces the definition of an existing index with the same
            // name.
            GetIndexClient().CreateOrUpdateIndex(index);
        }

        public IEnumerable<SynonymMap> GetAllSynonymsMap()
        {
            return GetIndexClient().GetSynonymMaps().Value;
        }

        public SynonymMap GetSynonymsMap(string synonymsMapName)
        {
            return GetIndexClient().GetSynonymMap(synonymsMapName).Value;
        }

        public void DeleteSynonymsMap(SynonymMap synonymMap)
        {
            GetIndexClient().DeleteSynonymMap(synonymMap);
        }

        public void SetSynonymsMap(string synonyms, bool overwrite = true)
        {
            var client = GetIndexClient();
            var name = Setting(SettingConsts.AiSearchIndexDataSynonymSettingName);
            // With overwrite false the call returns early if a map of that name already exists;
            // with overwrite true the map is written whatever is there.
            if (!overwrite && client.GetSynonymMapNames().Value.Contains(name))
                return;

            client.CreateOrUpdateSynonymMap(new SynonymMap(name, synonyms));
        }

        private SearchClient GetSearchClient()
        {
            return GetIndexClient().GetSearchClient(Setting(SettingConsts.AiSearchIndexSettingName));
        }

        public void UploadDocuments(IEnumerable<IndexedFieldValue> documents)
        {
            // Merges fields into documents whose id already exists and uploads the rest;
            // ThrowOnAnyError makes a failure on any single document raise an exception.
            GetSearchClient().MergeOrUploadDocuments(documents, new IndexDocumentsOptions { ThrowOnAnyError = true });
        }

        public void DeleteDocuments(IEnumerable<string> ids)
        {
            // Deletes by the id key field, so the strings passed must be the documents' id values.
            GetSearchClient().DeleteDocuments(nameof(IndexedFieldValue.id), ids, new IndexDocumentsOptions { ThrowOnAnyError = true });
        }
    }
}

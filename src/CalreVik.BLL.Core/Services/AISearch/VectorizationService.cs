/*
 * Turns text into OpenAI embedding vectors, using the client the caller passes in or else the one
 * from the AI search service. Both methods request the same dimension count, so single and batch
 * results can be compared with each other.
 */
using CalreVik.Framework.DAL.AISearch;
using OpenAI.Embeddings;

namespace CalreVik.BLL.Core.Services.AISearch
{
    public class VectorizationService: IVectorizationService
    {
        private readonly IAiSearchService _aiSearchService;
        public VectorizationService(IAiSearchService aiSearchService)
        {
            _aiSearchService = aiSearchService;
        }

        public OpenAIEmbedding GenerateEmbedding(string text, EmbeddingClient? embeddingClient = null)
        {
            embeddingClient ??= _aiSearchService.GetEmbeddingClient();
            return embeddingClient.GenerateEmbedding(text, GetEmbeddingOptions());
        }

        public OpenAIEmbeddingCollection GenerateEmbeddings(List<string> texts, EmbeddingClient? embeddingClient = null)
        {
            embeddingClient ??= _aiSearchService.GetEmbeddingClient();
            // The whole list goes to the client in one call, which returns an embedding
            // collection.
            return embeddingClient.GenerateEmbeddings(texts, GetEmbeddingOptions());
        }

        private EmbeddingGenerationOptions GetEmbeddingOptions()
        {
            // Fixed at 3072 dimensions for every request made by this class.
            return new EmbeddingGenerationOptions()
            {
                Dimensions = 3072
            };
        }
    }
}

/*
 * Turns text into OpenAI embeddings, one string or a batch at a time; the EmbeddingClient argument
 * is optional and defaults to null.
 */
using OpenAI.Embeddings;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.AISearch
{
    public interface IVectorizationService
    {
        OpenAIEmbedding GenerateEmbedding(string text, EmbeddingClient? embeddingClient = null);

        OpenAIEmbeddingCollection GenerateEmbeddings(List<string> texts, EmbeddingClient? embeddingClient = null);
    }
}

/*
 * Turns business field values into search-index documents that carry a text embedding. MapList
 * truncates each value's computed full text and requests all embeddings in one batch, using the
 * client from the AI search service. It then pairs each embedding with its field value by
 * position. Map builds each document and drops fields whose data type is not enabled for AI
 * search.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Services.AISearch;
using CalreVik.Contracts.Constants.AISearch;
using CalreVik.Framework.DAL.AISearch;
using OpenAI.Embeddings;

namespace CalreVik.BLL.Core.Mapping.BLLToAISearch
{
    public class FieldValueBLLToAISearchMapper
    {
        private readonly IAiSearchService _aiSearchService;
        private readonly IVectorizationService _vectorizationService;

        public FieldValueBLLToAISearchMapper(IAiSearchService aiSearchService, IVectorizationService vectorizationService)
        {
            _aiSearchService = aiSearchService;
            _vectorizationService = vectorizationService;
        }

        public List<IndexedFieldValue> MapList(List<FieldValue> fieldValues)
        {
            var embeddingClient = _aiSearchService.GetEmbeddingClient();
            var lIndexedFieldValues = new List<IndexedFieldValue>();
            // Texts longer than AiSearchConsts.MaximumSizeOfVectorizableText are cut to that many
            // characters, and shorter ones pass unchanged. The list keeps input order, which the
            // pairing below relies on.
            var texts = fieldValues
                .Select(fv =>
                {
                    var text = fv.FullTextComputedValue;

                    if (text.Length > AiSearchConsts.MaximumSizeOfVectorizableText)
                        text = text.Substring(0, AiSearchConsts.MaximumSizeOfVectorizableText);

                    return text;

                })
                .ToList();
            // Embeddings are generated for every field value, including those that Map later
            // discards.
            var embeddings = _vectorizationService.GenerateEmbeddings(texts, embeddingClient);

            // Embedding i is taken to belong to field value i, so the service must return one
            // embedding per text in the same order.
            for (int i = 0; i < fieldValues.Count; i++)
            {
                FieldValue fieldValue = fieldValues[i];
                OpenAIEmbedding embedding = embeddings[i];
                IndexedFieldValue lIndexedFieldValue = Map(fieldValue, embedding);

                if (lIndexedFieldValue != null)
                    lIndexedFieldValues.Add(lIndexedFieldValue);
            }

            return lIndexedFieldValues;
        }

        public IndexedFieldValue Map(FieldValue fieldValue, OpenAIEmbedding embedding)
        {
            var field = fieldValue.Field;

            // Only data types enabled for AI search produce a document; the others return null and
            // MapList leaves them out.
            if (field.DataType.IsEnableForAiSearch())
            {
                var vector = embedding.ToFloats().ToArray();

                // The document id is the field value id as text. A null LanguageId is stored as 0,
                // and FieldValueId and FieldId are read through .Value, so both must be set.
                return new IndexedFieldValue
                {
                    id = fieldValue.Id.ToString(),
                    FieldValueId = fieldValue.Id.Value,
                    MetadataId = fieldValue.MetadataId,
                    FieldId = fieldValue.FieldId.Value,
                    MetadataTypeId = field.MetadataTypeId,
                    LanguageId = fieldValue.LanguageId ?? 0,
                    FullTextComputedValue = fieldValue.FullTextComputedValue,
                    Vector = vector
                };
            }
            else
            {
                return null;
            };
        }
    }
}

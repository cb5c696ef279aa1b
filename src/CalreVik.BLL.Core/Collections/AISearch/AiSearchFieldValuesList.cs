/*
 * Turns Azure AI Search hits on indexed field values into a list of scored results. LoadResults
 * keeps only hits whose metadata type is flagged for AI search and picks one hit per metadata and
 * field, preferring the requested language. It weights each hit by its field's weight and sums the
 * weighted scores per metadata, so the strongest field value counts fully and the others at a
 * tenth. The sums are scaled so the best metadata scores 100, and reranker scores win over plain
 * scores when present. Every field value of a metadata carries that metadata's score.
 */
using IndexedFieldValue = CalreVik.Framework.DAL.AISearch.IndexedFieldValue;
using CalreVik.BLL.Core.Entities.AISearch;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using Azure.Search.Documents.Models;

namespace CalreVik.BLL.Core.Collections.AISearch;

[Serializable]
public class AiSearchFieldValuesList
{
    private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

    public AiSearchFieldValuesList()
    {
        Results = new List<AiSearchFieldValueResult>();
    }

    public List<AiSearchFieldValueResult> Results { get; set; }

    public void LoadResults(SearchResults<IndexedFieldValue> searchResults, IFieldService fieldService, IMetadataTypeService metadataTypeService, long languageId)
    {
        // Replaced on every call, so results from an earlier load never mix in, and the early
        // return below leaves it empty.
        Results = new List<AiSearchFieldValueResult>();
        // Materialised once because the hits are read several times below.
        List<SearchResult<IndexedFieldValue>> fieldsValues = searchResults.GetResults().ToList();
        // Getting searchable metatype
        List<long> metadataTypesId = fieldsValues.Select(r => r.Document.MetadataTypeId!.Value).Distinct().ToList();
        // Kept as nullable ids so Contains can take the document's nullable MetadataTypeId
        // directly; a hit whose type the service does not return is dropped as well.
        List<long?> searchableMetadataType = metadataTypeService.GetByIds(metadataTypesId)
            .Where(mt => mt.UsedForAiSearch)
            .Select(mt => mt.Id)
            .ToList();

        // removing non searchable element
        fieldsValues = fieldsValues.Where(r => searchableMetadataType.Contains(r.Document.MetadataTypeId)).ToList();
        List<SearchResult<IndexedFieldValue>> orderedByLanguageFieldValues = GetFieldValueForActiveLanguage(fieldsValues, languageId);
        // True when the search found nothing or every hit was filtered out.
        if (!orderedByLanguageFieldValues.Any())
        {
            Logger.Info("No metadata match for the search text");
            return;
        }

        List<long> fieldIds = orderedByLanguageFieldValues.Select(fvr => fvr.Document.FieldId).ToList();

        List<Field> aiSearchableFields = fieldService.GetByIds(fieldIds);
        // Every returned field must have FieldCategoryId set, since .Value is read
        // unconditionally.
        var fieldIdFieldCategoryIdDictionary = aiSearchableFields.ToDictionary(f => f.Id, f => f.FieldCategoryId!.Value);
        var fieldsDictionary = aiSearchableFields.ToDictionary(f => f.Id, f => f);

        // Each field value id must appear once among the chosen hits, or ToDictionary throws, and
        // each hit's field must be among those the service returned.
        Dictionary<long, double> fieldValuesWeighting = orderedByLanguageFieldValues.ToDictionary(fv => fv.Document.FieldValueId, fv => GetWeightForField(fieldsDictionary[fv.Document.FieldId]));

        // Per metadata, the highest weighted plain score and reranker score; they decide which hit
        // counts fully in the sums below.
        Dictionary<long?, double> maxScoreByMetadataId = GetMaxByMetadataId(orderedByLanguageFieldValues, fieldValuesWeighting, sr => sr.Score);
        Dictionary<long?, double> maxRankByMetadataId = GetMaxByMetadataId(orderedByLanguageFieldValues, fieldValuesWeighting, sr => sr.RerankerScore);

        ComputeRankAndScoreByMetadataId(orderedByLanguageFieldValues, fieldValuesWeighting, maxScoreByMetadataId, maxRankByMetadataId, out Dictionary<long?, double> dicOfRank, out Dictionary<long?, double> dicOfScore);

        // normalised score and scoreOnAllFieldValues val
        double scoreMax = dicOfScore.Values.Max();
        // Zero when every weighted reranker score is zero or missing, which the guard below relies
        // on.
        double rankMax = dicOfRank.Values.Max();
        foreach (SearchResult<IndexedFieldValue> aed in orderedByLanguageFieldValues)
        {
            IndexedFieldValue fieldVal = aed.Document;
            long? mid = fieldVal.MetadataId;
            // Example: metadata sums of 2.15 and 1.075 give 100 and 50.
            double finalScore = (dicOfScore[mid] / scoreMax) * 100;
            // Without reranker scores (no semantic ranking) every rank is 0, and the score is taken.
            double finalRank = rankMax != 0 ? (dicOfRank[mid] / rankMax) * 100 : 0;


            // FieldCategoryId comes from the field lookup; the other values are copied from the
            // indexed document.
            var fvr = new AiSearchFieldValueResult
            {
                MetadataId = mid,
                MetadataTypeId = fieldVal.MetadataTypeId,
                FieldValueId = fieldVal.FieldValueId,
                FieldId = fieldVal.FieldId,
                FullTextComputedValue = fieldVal.FullTextComputedValue,
                FieldCategoryId = fieldIdFieldCategoryIdDictionary[fieldVal.FieldId],
                Score = finalRank != 0 ? finalRank : finalScore
            };
            // Hits whose metadata ends with a zero score, such as when every field weighed 0, are
            // left out.
            if (fvr.Score > 0)
            {
                Results.Add(fvr);
            }
        }
    }

    /// <summary>
    /// Sums, per metadata, the weighted score and reranker score of each hit, counting in full any
    /// hit equal to its metadata's maximum and the rest at 10 percent.
    /// </summary>
    private static void ComputeRankAndScoreByMetadataId(List<SearchResult<IndexedFieldValue>> fieldValuesResults, Dictionary<long, double> fieldValuesWeighting, Dictionary<long?, double> maxScoreByMetadataId, Dictionary<long?, double> maxRankByMetadataId, out Dictionary<long?, double> dicOfRank,
        out Dictionary<long?, double> dicOfScore)
    {
        dicOfRank = new Dictionary<long?, double>();
        dicOfScore = new Dictionary<long?, double>();
        // Pairs each hit with its metadata id; the anonymous type step only reshapes it into a
        // tuple.
        foreach ((SearchResult<IndexedFieldValue> result, long? metadataId) tuple in fieldValuesResults.Select(result => new { result, result.Document.MetadataId }).Select(a => (a.result, a.MetadataId)))
        {
            SearchResult<IndexedFieldValue> result = tuple.result;
            long? metadataId = tuple.metadataId;
            // Seeds both sums at 0 on a metadata's first hit so the += below finds a key.
            if (!dicOfRank.TryGetValue(metadataId, out double rank))
            {
                dicOfRank[metadataId] = 0;
            }

            if (!dicOfScore.TryGetValue(metadataId, out double score))
            {
                dicOfScore[metadataId] = 0;
            }

            double weighting = fieldValuesWeighting[result.Document.FieldValueId];
            
            // Missing values count as 0, as in GetMaxByMetadataId, so the equality tests below
            // still find the maximum.
            double preReducedScore = result.Score!.GetValueOrDefault() * weighting;
            double preReducedRank = result.RerankerScore.GetValueOrDefault() * weighting;
            
            double reducedScore = preReducedScore;
            double reducedRank = preReducedRank;
            
            double maxScore = maxScoreByMetadataId[metadataId];
            double maxrRank = maxRankByMetadataId[metadataId];
            
            // Example: weighted scores 2.0 and 1.5 with maximum 2.0 add 2.0 + 0.15 = 2.15. Exact
            // equality works because the maximum came from the same multiplication, and tied hits
            // each count fully.
            if (reducedScore != maxScore)
            {
                reducedScore *= 0.10;
            }

            dicOfScore[metadataId] += reducedScore;


            if (reducedRank != maxrRank)
            {
                reducedRank *= 0.10;
            }

            dicOfRank[metadataId] += reducedRank;
        }
    }

    private List<SearchResult<IndexedFieldValue>> GetFieldValueForActiveLanguage(List<SearchResult<IndexedFieldValue>> results, long languageId)
    {
        return results.GroupBy(fv => (fv.Document.MetadataId, fv.Document.FieldId))
            .Select(r => GetActiveValue(languageId, r))
            .ToList();
    }

    private SearchResult<IndexedFieldValue> GetActiveValue(long languageId, IGrouping<(long? MetadataId, long FieldId), SearchResult<IndexedFieldValue>> r)
    {
        // Falls back to the group's first hit, in search order, when none is in the requested
        // language.
        return r.FirstOrDefault(fv => fv.Document.LanguageId == languageId) ?? r.First();
    }

    /// <summary>
    /// Maps the weight's internal name to a multiplier; any other name gives 0, which removes that
    /// field's contribution.
    /// </summary>
    private double GetWeightForField(Field field)
    {
        Weight weight = field.Weight;

        if (weight.InternalName == "Important")
        {
            return 1.5;
        }

        if (weight.InternalName == "Normal")
        {
            return 1;
        }

        if (weight.InternalName == "Low")
        {
            return 0.5;
        }

        return 0;
    }

    /// <summary>
    /// Finds, per metadata id, the largest weighted value picked by propertySelector; LoadResults
    /// calls it once for Score and once for RerankerScore.
    /// </summary>
    private Dictionary<long?, double> GetMaxByMetadataId(List<SearchResult<IndexedFieldValue>> fieldValuesResults, Dictionary<long, double> fieldValuesWeighting, Func<SearchResult<IndexedFieldValue>, double?> propertySelector)
    {
        var dicOfMinOrMaxScore = new Dictionary<long?, double>();
        foreach (SearchResult<IndexedFieldValue> fieldValueResult in fieldValuesResults)
        {
            long? metadataId = fieldValueResult.Document.MetadataId;

            double? propertyValue = propertySelector(fieldValueResult);
            if (!propertyValue.HasValue)
            {
                // A missing value counts as 0 and only replaces a lower or absent maximum.
                if (!dicOfMinOrMaxScore.TryGetValue(metadataId, out double currentMax) || currentMax < 0)
                {
                    dicOfMinOrMaxScore[metadataId] = 0;
                }
            }
            else
            {
                // Uses the same weighting as ComputeRankAndScoreByMetadataId, so the maxima
                // compare exactly with its values.
                double weightedScoreValue = propertyValue.Value * fieldValuesWeighting[fieldValueResult.Document.FieldValueId];

                if (dicOfMinOrMaxScore.TryGetValue(metadataId, out double minMaxScore))
                {
                    if (weightedScoreValue > minMaxScore)
                    {
                        dicOfMinOrMaxScore[metadataId] = weightedScoreValue;
                    }
                }
                else
                {
                    // first time, we add unconditionally the min or max value
                    dicOfMinOrMaxScore[metadataId] = weightedScoreValue;
                }
            }
        }

        return dicOfMinOrMaxScore;
    }
}

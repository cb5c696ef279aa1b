/*
 * Groups AI search field hits by metadata id. The first hit for a metadata creates a result from
 * its instance, and later hits for the same id are appended to that result's field list. In
 * marketplace mode a new result also gets the technology, ranking, view count and tool dates.
 * AddAiSearchFieldValue leaves DomainIds and MetadataTypes untouched, so they stay empty unless
 * set from outside.
 */
using CalreVik.BLL.Core.Entities.AISearch;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.ValueLists;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Collections.AISearch
{
    public class AiSearchMetadataInstancesList
    {
        public AiSearchMetadataInstancesList()
        {
            Results = new Dictionary<long, AiSearchMetadataInstanceResult>();
            DomainIds = new List<long>();
            MetadataTypes = new List<MetadataType>();
        }

        public Dictionary<long, AiSearchMetadataInstanceResult> Results { get; set; }
        public List<long> DomainIds { get; set; }
        public List<MetadataType> MetadataTypes { get; set; }

        public void AddAiSearchFieldValue(
            AiSearchFieldValueResult aiSearchFieldValue, MetadataInstance metadataInstance, long metadataCategoryId, bool forDataMarketplace, Dictionary<long, int> metadataNumberOfViews)
        {
            // .Value throws InvalidOperationException when the hit has no MetadataId.
            long metadataId = aiSearchFieldValue.MetadataId.Value;
            // On a repeated id only the hit is appended, and the instance, category and
            // marketplace arguments are ignored. The first call for an id fixes those values.
            if (Results.ContainsKey(metadataId))
            {
                Results[metadataId].FieldValuesResult.Add(aiSearchFieldValue);
            }
            else
            {
                var aiSearchMetadataInstanceResult = new AiSearchMetadataInstanceResult()
                {
                    DomainId = metadataInstance.GetDomainId(),
                    MetadataId = metadataId,
                    MetadataTypeId = metadataInstance.MetadataTypeId.Value,
                    MainLabel = metadataInstance.GetMainLabel(),
                    StateId = metadataInstance.StateId,
                    MetadataCategoryId = metadataCategoryId,
                    FieldValuesResult = new List<AiSearchFieldValueResult>() { aiSearchFieldValue }
                };

                if (forDataMarketplace)
                {
                    // The ranking may be null. In that case RankingId becomes 0 and RankingOrder
                    // stays null.
                    ValueListChoice ranking = metadataInstance.FieldValues.GetRanking(metadataInstance.DeletionId);

                    aiSearchMetadataInstanceResult.TechnologyId = metadataInstance.FieldValues.GetToolTechnologyId(metadataInstance.DeletionId).GetValueOrDefault();
                    aiSearchMetadataInstanceResult.RankingId = (ranking?.Id).GetValueOrDefault();
                    aiSearchMetadataInstanceResult.RankingOrder = ranking?.DisplayOrder;
                    // A metadata with no entry counts 0 views. metadataNumberOfViews is only read
                    // when forDataMarketplace is true, so it may be null otherwise.
                    aiSearchMetadataInstanceResult.NumberOfViews = metadataNumberOfViews.TryGetValue(metadataId, out var totalView) ? totalView : 0;
                    aiSearchMetadataInstanceResult.CreateDateInTool = metadataInstance.FieldValues.GetCreateDateFieldValue();
                    aiSearchMetadataInstanceResult.LastUpdateDateInTool = metadataInstance.FieldValues.GetLastUpdateDateInToolFieldValue();
                }

                Results.Add(metadataId, aiSearchMetadataInstanceResult);
            }
        }
    }
}

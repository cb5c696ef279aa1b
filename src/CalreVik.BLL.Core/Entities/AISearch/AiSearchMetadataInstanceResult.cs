/*
 * Carries one metadata instance returned by an AI index search, with its ids, label, tool dates,
 * view count and ranking, plus the field value hits matched within it.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Core.Entities.AISearch
{
    /// <summary>
    /// Base metadata object results from the index search
    /// </summary>
    [Serializable]
    public class AiSearchMetadataInstanceResult
    {
        /// <summary>
        /// Starts FieldValuesResult as an empty list so hits can be appended without a null check;
        /// the public setter can still replace it.
        /// </summary>
        public AiSearchMetadataInstanceResult()
        {
            this.FieldValuesResult = new List<AiSearchFieldValueResult>();
        }

        
        public long MetadataId { get; set; }

        public string MainLabel { get; set; }


        public long? DomainId { get; set; }

        public long MetadataTypeId { get; set; }

        public long? StateId { get; set; }

        public long MetadataCategoryId { get; set; }

        public List<AiSearchFieldValueResult> FieldValuesResult { get; set; }

        public DateTime? CreateDateInTool { get; set; }
        public DateTime? LastUpdateDateInTool { get; set; }

        public int NumberOfViews { get; set; }

        public long TechnologyId {  get; set; }

        public long RankingId { get; set; }
        public int? RankingOrder { get; set; }

       
    }
}

/*
 * Holds a full-text search request as a stored procedure parameter that serializes to JSON. The
 * constructor leaves the three mode enums UnSet, and GetSerializedParameters swaps any mode still
 * UnSet for its default before serializing, so the JSON never holds UnSet. The nested filter
 * objects are serialized inline as part of this object.
 */
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.Framework.DAL.StoredProcedureExecution;
using CalreVik.Framework.FullTextSearch;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Entities.FullTextSearch
{
    [Serializable]
    public class FullTextSearchListParameters : ISerializableParameter
    {
        public string SearchString { get; set; }
        public string TypedText { get; set; }
        public long LanguageId { get; set; }
        /// <summary>
        /// The filter lists are not created in the constructor, so they serialize as null unless a
        /// caller sets them.
        /// </summary>
        public List<SecurityFilter> SecurityFilter { get; set; }
        public List<FullTextMetadataTypeFilter> MetadataTypeFilter { get; set; }
        public List<long> MetadataFilter { get; set; }
        public List<FullTextWorkflowFilter> WorkflowFilter { get; set; }
        public SearchModeEnum SearchMode { get; set; }
        public ExactPhraseModeEnum ExactPhrase { get; set; }
        public InclusiveSearchModeEnum Inclusive { get; set; }
        public bool IsUrlSearch { get; set; }
        public bool IsDataMarketplaceSearch { get; set; }
        public int NumberOfHistoryDay { get; set; }

        public FullTextSearchListParameters()
        {
            // UnSet marks a mode the caller never chose, which is what lets SetDefaultEnumMode
            // tell it apart from an explicit choice.
            this.SearchMode = SearchModeEnum.UnSet;
            this.ExactPhrase = ExactPhraseModeEnum.UnSet;
            this.Inclusive = InclusiveSearchModeEnum.UnSet;
            this.IsUrlSearch = false;
        }

        public string GetSerializedParameters()
        {
            // This changes the object itself, so after serializing, the mode properties keep the
            // defaults that were filled in.
            SetDefaultEnumMode();
            return JsonConvert.SerializeObject(this);
        }

        private void SetDefaultEnumMode()
        {
            // For example, UnSet search mode becomes Standard, UnSet exact phrase becomes No and
            // UnSet inclusive becomes Yes, while any explicit value is kept.
            this.SearchMode = this.SearchMode == SearchModeEnum.UnSet ? SearchModeEnum.Standard : this.SearchMode;
            this.ExactPhrase = this.ExactPhrase == ExactPhraseModeEnum.UnSet ? ExactPhraseModeEnum.No : this.ExactPhrase;
            this.Inclusive = this.Inclusive == InclusiveSearchModeEnum.UnSet ? InclusiveSearchModeEnum.Yes : this.Inclusive;
        }
    }
}

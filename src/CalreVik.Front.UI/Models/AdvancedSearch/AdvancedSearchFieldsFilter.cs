/*
 * Serializable container for the field-level criteria of an advanced search.
 * AdvancedSearchFieldsFilter holds an ordered list of FieldFilterModel entries. Each entry carries
 * a LogicOperatorEnum, an optional metadata type id and field id, a search mode, a case flag and
 * the value to match.
 */
using CalreVik.Framework.FullTextSearch;
using CalreVik.Framework.Maths;
using System;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Models.AdvancedSearch
{
    [Serializable]
    public class AdvancedSearchFieldsFilter
    {
        public AdvancedSearchFieldsFilter()
        {
            // Starts as an empty list so callers can add filters without a null check.
            this.Filters = new List<FieldFilterModel>();
        }

        public List<FieldFilterModel> Filters
        {
            get;
            set;
        }
    }

    [Serializable]
    public class FieldFilterModel
    {

        public LogicOperatorEnum Operator
        {
            get;
            set;
        }

        /// <summary>
        /// Both ids are nullable, so a filter may leave the metadata type or the field unset.
        /// </summary>
        public long? MetadataTypeId
        {
            get;
            set;
        }

        public long? FieldId
        {
            get;
            set;
        }

        public SearchModeEnum SearchMode
        {
            get;
            set;
        }

        public bool CaseSensitive
        {
            get;
            set;
        }

        public string Value
        {
            get;
            set;
        }
    }
}

/*
 * Carries a list of metadata history entries, which the constructor creates empty and callers
 * fill, plus an optional begin and end date filter.
 */
using System;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Common.Models.MetaHistories
{
    public class HistoryModel
    {
        public HistoryModel()
        {
            MetadataHistories = new List<MetadataHistoryModel>();
        }
        public List<MetadataHistoryModel> MetadataHistories { get; }
        public DateTime? DateFilterEnd { get; set; }
        public DateTime? DateFilterBegin { get; set; }
    }
}

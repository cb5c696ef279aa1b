/*
 * Page model for history: a list of metadata history entries plus optional begin and end date
 * filters, which are null when unset.
 */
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

/*
 * Wraps the day-by-day history list that HistoryService returns, newest day first.
 */
namespace CalreVik.BLL.Services.Historical
{
    public class HistoryServiceResult
    {
        public List<MetadataHistory> MetadataHistories { get; set; }
    }
}

/*
 * Describes one report row for a grid: its dataset, id, name, embed and web URLs, and owning
 * workspace, all as plain strings.
 */
namespace CalreVik.Front.UI.Areas.Documentation.Models
{
    public class ReportsGridViewModel
    {
        public ReportsGridViewModel()
        {
        }
        public string DatasetId { get; set; }
        public string EmbedUrl { get; set; }
        public string Id { get; set; }

        public string ReportName { get; set; }
        public string WebUrl { get; set; }
        public string WorkspaceId { get; set; }
    }
}

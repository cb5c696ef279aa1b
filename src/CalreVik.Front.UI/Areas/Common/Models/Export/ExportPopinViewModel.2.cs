/*
 * Holds the export popin's show and disable button flags plus the entity, instance, search and
 * context values.
 */
namespace CalreVik.Front.UI.Areas.Common.Models.Export
{
    public class ExportPopinViewModel
    {
        public bool DisplayExportButton { get; set; }

        public long? OriginEntityId { get; set; }

        public long? MetadataInstanceId { get; set; }

        public string? SearchContent { get; set; }

        public string? ExportContextKey { get; set; }

        public bool DisableButton { get; set; }
    }
}

/*
 * Adds the metadata id, its type id and a state label to the shared export data of an element.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions;

namespace CalreVik.BLL.Services.Export
{
    public class MetadataExport : ElementExportBase
    {
        public long MetadataId { get; set; }
        public long MetadataTypeId { get; set; }
        public string StateLabel { get; set; }
    }
}

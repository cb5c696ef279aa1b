/*
 * Request data naming which metadata to restore and which MetadataRestorationMode to apply.
 */
using CalreVik.BLL.Services.Meta.MetadataInstances;
using System.ComponentModel.DataAnnotations;

namespace CalreVik.Front.UI.Areas.Organization.Models.RecycleBin
{
    public class RestoreMetadataModel
    {
        public long? MetadataId { get; set; }

        public MetadataRestorationMode RestorationMode { get; set; }
    }
}

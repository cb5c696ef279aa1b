/*
 * A page of metadata instances for one metadata type, together with the total instance count and
 * the page count. The constructor starts MetadataList empty, so callers can add to it without a
 * null check.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.UI.Areas.Api.Models.MetadataType;

namespace CalreVik.Front.UI.Areas.Api.Models.Metadata
{
    public class ApiMetadataListModel
    {
        public ApiMetadataTypeModel MetadataType { get; set; }
        public long NumberOfMetadata { get; set; }
        public long NumberOfPages { get; set; }
        public List<ApiMetadataModel> MetadataList { get; set; }
        
        public ApiMetadataListModel()
        {
            this.MetadataList = new List<ApiMetadataModel>();
        }
    }
}

/*
 * Plain data holder for the outcome of a metadata type management operation: a result code,
 * identifying data for the type, and whether callers must refresh the portal.
 */
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Services.Meta.MetadataTypes
{
    public class MetadataTypeManagementResult
    {
        public string MetadataTypeName { get; set; }

        public long? MetadataTypeId { get; set; }

        public MetadataTypeManagementResultEnum MetadataTypeManagementResultEnum { get; set; }

        /// <summary>
        /// Meta data type in case of creation sucess
        /// </summary>
        public MetadataType MetadataType { get; set; }

        public bool RequirePortalRefresh { get; set; }
    }
}

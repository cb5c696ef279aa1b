/*
 * Holds the metadata type and domain of one metadata instance, so the visibility service can
 * evaluate read rights once per distinct pair.
 */
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Services.Associations.Security
{
    public class MetadataTypeDomain
    {
        #region Constructors
        public MetadataTypeDomain(MetadataInstance metadata)
        {
            this.MetadataTypeId = metadata.MetadataTypeId;
            this.DomainId = metadata.GetDomainId();
        }
        #endregion
        public long? DomainId { get; set; }
        public long? MetadataTypeId { get; set; }

    }
}

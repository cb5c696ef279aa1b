/*
 * Result of checking a metadata instance, carrying both the instance and a domain with their ids,
 * besides the base status code and messages.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.BLL.Api.Result
{
    public class CheckMetadataResult : CheckElementResult
    {
        public MetadataInstance MetadataInstance { get; set; }
        public long? MetadataInstanceId { get; set; }
        public Domain Domain { get; set; }
        public long? DomainId { get; set; }

        public CheckMetadataResult()
        {
            Messages = new ();
        }
    }
}

/*
 * Result of checking a metadata type, with the found type and its id; messages start as an empty
 * list.
 */
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.BLL.Api.Result
{
    public class CheckMetadataTypeResult : CheckElementResult
    {
        public MetadataType MetadataType { get; set; }
        public long? MetadataTypeId { get; set; }

        public CheckMetadataTypeResult()
        {
            Messages = new ();
        }
    }
}

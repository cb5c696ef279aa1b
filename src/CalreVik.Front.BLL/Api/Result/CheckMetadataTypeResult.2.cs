using CalreVik.BLL.Core.Entities.Meta;
using System.Collections.Generic;

namespace CalreVik.Front.BLL.Api.Result
{
    /// <summary>
    ///     Class representing the results of metadata type token checking
    /// </summary>
	public class CheckMetadataTypeResult : CheckElementResult
    {
        /// <summary>
        ///     Class constructor
        /// </summary>
        public CheckMetadataTypeResult()
        {
            // Messages is set here so the list is never null; MetadataType and its Id stay null
            // until a check resolves them.
            Messages = new List<string>();
        }

        /// <summary>
        ///     MetadataType object
        /// </summary>
        public MetadataType MetadataType { set; get; }

        /// <summary>
        ///     MetadataType Id of the metadata type token
        /// </summary>
        public long? MetadataTypeId { set; get; }
    }
}

using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Meta;
using System.Collections.Generic;

namespace CalreVik.Front.BLL.Api.Result
{
    /// <summary>
    ///     Class representing the results of metadata token checking
    /// </summary>
	public class CheckMetadataResult : CheckElementResult
    {
        /// <summary>
        ///     Class constructor
        /// </summary>
        public CheckMetadataResult()
        {
            // Messages is set here so the list is never null; the metadata and domain fields stay
            // null until a check fills them.
            Messages = new List<string>();
        }

        #region Guid_Name_MetadataType_Domain

        /// <summary>
        ///     Metadata instance of the metadata token
        /// </summary>
        public MetadataInstance MetadataInstance { set; get; }

        /// <summary>
        ///     Metadata instance Id of the metadata token
        /// </summary>
        public long? MetadataInstanceId { set; get; }

        /// <summary>
        ///     Domain of the metadata token
        /// </summary>
        public Domain Domain { set; get; }

        /// <summary>
        ///     Domain Id of the metadata token
        /// </summary>
        public long? DomainId { set; get; }

        #endregion
    }
}

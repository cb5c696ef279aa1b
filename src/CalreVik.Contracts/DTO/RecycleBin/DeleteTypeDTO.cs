
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.RecycleBin
{
    /// <summary>
    /// Delete Type DTO.
    ///
    /// </summary>
    [DebuggerDisplay("DeleteTypeDTO Id={Id}")]
    [DataContract(Name = "DeleteType")]
    public class DeleteTypeDTO
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        [DataMember]
        public long? Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the internal.
        /// </summary>
        /// <value>
        /// The name of the internal.
        /// </value>
        [DataMember]
        public string InternalName { get; set; }
    }
}

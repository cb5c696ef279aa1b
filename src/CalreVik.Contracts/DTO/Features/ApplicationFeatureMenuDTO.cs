
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Features
{
    /// <summary>
    /// Application Feature Menu definition
    /// </summary>
    [DebuggerDisplay("ApplicationFeatureMenuDTO Id={Id}")]
    [DataContract(Name = "ApplicationFeatureMenu")]
    public class ApplicationFeatureMenuDTO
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
        /// Gets or sets the application feature identifier.
        /// </summary>
        /// <value>
        /// The application feature identifier.
        /// </value>
        [DataMember]
        public long ApplicationFeatureId { get; set; }

        /// <summary>
        /// Gets or sets the menu identifier.
        /// </summary>
        /// <value>
        /// The menu identifier.
        /// </value>
        [DataMember]
        public long MenuId { get; set; }
    }
}

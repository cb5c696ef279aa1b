
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Features
{
    /// <summary>
    /// Application Feature Category DTO
    /// </summary>
    [DebuggerDisplay("ApplicationFeatureCategoryDTO Id={Id}")]
    [DataContract(Name = "ApplicationFeatureCategory")]
    public class ApplicationFeatureCategoryDTO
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

        /// <summary>
        /// Gets or sets the internal description.
        /// </summary>
        /// <value>
        /// The internal description.
        /// </value>
        [DataMember]
        public string InternalDescription { get; set; }

        /// <summary>
        /// Gets or sets the picture key.
        ///
        /// Provides the picture css classes to be used.
        /// </summary>
        /// <value>
        /// The picture key.
        /// </value>
        [DataMember]
        public string PictureKey { get; set; }

        /// <summary>
        /// Gets or sets the display order.
        ///
        /// </summary>
        /// <value>
        /// The display order.
        /// </value>
        [DataMember]
        public int? DisplayOrder { get; set; }
    }
}

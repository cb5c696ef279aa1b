
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Help
{
    /// <summary>
    /// Provides global help and complemented
    /// </summary>
    [DebuggerDisplay("HelpComplementDTO Id={Id}")]
    [DataContract(Name = "HelpComplement")]
    public class HelpComplementDTO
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
        ///  Gets or sets the help section.
        /// </summary>
        /// <value>
        /// The help id.
        /// </value>
        [DataMember]
        public long HelpId { get; set; }

        /// <summary>
        ///  Gets or sets the default help complement.
        /// </summary>
        /// <value>
        /// The default help.
        /// </value>
        [DataMember]
        public string DefaultComplement { get; set; }

        /// <summary>
        /// Gets or sets the update time.
        /// </summary>
        /// <value>
        /// The update time.
        /// </value>
        [DataMember]
        public DateTime? UpdateTime { get; set; }

        /// <summary>
        /// Gets or sets the update user id.
        /// </summary>
        /// <value>
        /// The update user id.
        /// </value>
        [DataMember]
        public long? UpdateUserId { get; set; }
    }
}


using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Help
{
    /// <summary>
    /// Provides global help and complemented
    /// </summary>
    [DebuggerDisplay("HelpDTO Id={Id}")]
    [DataContract(Name = "Help")]
    public class HelpDTO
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
        /// Gets or sets the area.
        /// </summary>
        /// <value>
        /// The area.
        /// </value>
        [DataMember]
        public string Area { get; set; }

        /// <summary>
        /// Gets or sets the controller.
        /// </summary>
        /// <value>
        /// The controller.
        /// </value>
        [DataMember]
        public string Controller { get; set; }

        /// <summary>
        /// Gets or sets the action.
        /// </summary>
        /// <value>
        /// The action.
        /// </value>
        [DataMember]
        public string Action { get; set; }

        /// <summary>
        ///  Gets or sets the default help message.
        /// </summary>
        /// <value>
        /// The default help.
        /// </value>
        [DataMember]
        public string DefaultHelp { get; set; }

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

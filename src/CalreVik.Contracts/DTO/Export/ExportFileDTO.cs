
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Export
{
    /// <summary>
    /// Export Execution Trace
    /// </summary>
    [DebuggerDisplay("ExportFileDTO Id={Id}")]
    [DataContract(Name = "ExportFile")]
    public class ExportFileDTO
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
        /// Gets or sets the type of the export.
        ///
        /// Organization, Public
        /// </summary>
        /// <value>
        /// The type of the export.
        /// </value>
        [DataMember]
        public string ExportType { get; set; }

        /// <summary>
        /// Gets or sets the export context key.
        ///
        /// Org context, public context ...
        /// </summary>
        /// <value>
        /// The export context key.
        /// </value>
        [DataMember]
        public string ExportContextKey { get; set; }

        /// <summary>
        /// Gets or sets the export entity key.
        ///
        /// Type of list in the current context: amt, architecture
        /// </summary>
        /// <value>
        /// The export entity key.
        /// </value>
        [DataMember]
        public string ExportEntityKey { get; set; }

        /// <summary>
        /// Gets or sets the filter type key.
        ///
        /// Others, AMT, Application, Association, Connector, Contact, Datastream, Interface, ...
        /// </summary>
        /// <value>
        /// The filter type key.
        /// </value>
        [DataMember]
        public string FilterTypeKey { get; set; }

        /// <summary>
        /// Gets or sets the origin entity id.
        ///
        /// Entity scope, Application, Association, Connector, Datastream
        /// </summary>
        /// <value>
        /// The origin entity id.
        /// </value>
        [DataMember]
        public long? OriginEntityId { get; set; }

        /// <summary>
        /// Gets or sets the domain ids.
        ///
        /// </summary>
        /// <value>
        /// The domain ids.
        /// </value>
        [DataMember]
        public string DomainIds { get; set; }

        /// <summary>
        /// Gets or sets the search content.
        ///
        /// </summary>
        /// <value>
        /// The search content.
        /// </value>
        [DataMember]
        public string SearchContent { get; set; }

        /// <summary>
        /// Gets or sets the filename.
        ///
        /// </summary>
        /// <value>
        /// The filename.
        /// </value>
        [DataMember]
        public string Filename { get; set; }

        /// <summary>
        /// Gets or sets the language id.
        ///
        /// </summary>
        /// <value>
        /// The language id.
        /// </value>
        [DataMember]
        public long? LanguageId { get; set; }

        /// <summary>
        /// Gets or sets the creation user id.
        /// </summary>
        /// <value>
        /// The creation user id.
        /// </value>
        [DataMember]
        public long? CreationUserId { get; set; }

        /// <summary>
        /// Gets or sets the creation time.
        /// </summary>
        /// <value>
        /// The creation time.
        /// </value>
        [DataMember]
        public DateTime? CreationTime { get; set; }

        /// <summary>
        /// Gets or sets the state of the export.
        ///
        /// Running, Successful, Failed
        /// </summary>
        /// <value>
        /// The state of the export.
        /// </value>
        [DataMember]
        public string ExportState { get; set; }
    }
}

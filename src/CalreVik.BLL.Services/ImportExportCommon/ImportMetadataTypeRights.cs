using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Services.ImportExportCommon
{
    /// <summary>
    /// Indicates rights to a metadata type for an importer
    /// </summary>
    public class ImportMetadataTypeRights
    {
        /// <summary>
        /// Id of the metadata type in question
        /// </summary>
        public long MetadataTypeId { get; set; }

        /// <summary>
        /// Domain id of the metadata type
        /// </summary>
        public long DomainId { get; set; }

        /// <summary>
        /// Indicates whether the actor can read on composite key fields
        /// </summary>
        public bool AllowReadOnCompositeKeyFields { get; set; }

        /// <summary>
        /// The list of fields that this service can write to.
        /// </summary>
        public List<Field> WritableFields { get; set; }

        /// <summary>
        /// The list of fields that this service can export to.
        /// </summary>
        public List<Field> ReadableFields { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public ImportMetadataTypeRights()
        {
            // Both lists start empty rather than null, so a rights object with no assigned fields
            // grants no read or write access and can be enumerated without a null check.
            WritableFields = new List<Field>();
            // The setters stay public, so a caller may still replace either list with null after
            // construction.
            ReadableFields = new List<Field>();
        }
    }
}

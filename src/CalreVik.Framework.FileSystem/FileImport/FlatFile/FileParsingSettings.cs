using System.Collections.Generic;

namespace CalreVik.Framework.FileSystem.FileImport.FlatFile
{
    /// <summary>
    /// An object that represents the ways to parse a CSV or other flat-file format.
    /// </summary>
    public class FileParsingSettings
    {
        /// <summary>
        /// The arguments follow the constructor order: header flag, then separator, then string
        /// delimiter.
        /// </summary>
        public FileParsingSettings() : this(true, ';', '"') { }
        /// <summary>
        /// Mapping and AssociationElementAncestries start empty, never null. The optional flags
        /// default to false.
        /// </summary>
        public FileParsingSettings(bool firstLineIsHeader, char separator, char stringDelimiter, bool importFile = false, bool autoMapping = false
            , bool createParentMetadataOption = false, string metadataTypeAncestry = null)
        {
            this.FirstLineIsHeader = firstLineIsHeader;
            this.Separator = separator;
            this.StringDelimiter = stringDelimiter;
            this.ImportFile = importFile;
            this.AutoMapping = autoMapping;
            this.CreateParentMetadataOption = createParentMetadataOption;
            // Maps a column index to a target name.
            this.Mapping = new Dictionary<int, string>();
            this.MetadataTypeAncestrySelected = metadataTypeAncestry;
            // Maps an identifier to a list of identifiers.
            this.AssociationElementAncestries = new Dictionary<long, List<long>>();
        }
        /// <summary>
        /// Gets or sets the Auto Mapping.
        /// </summary>
        public bool AutoMapping { get; set; }
        /// <summary>
        /// Gets or sets the Separator character which is used to distinguish columns.
        /// </summary>
        public char Separator { get; set; }

        /// <summary>
        /// Gets or sets the StringDelimiter character which is used to delimit string.
        /// </summary>
        public char StringDelimiter { get; set; }




        /// <summary>
        /// Gets or sets a value indicating if the first line is to be considered a header or just another record.
        /// </summary>
        public bool FirstLineIsHeader { get; set; }
        /// <summary>
        /// The remaining options are stored here but not interpreted in this class.
        /// </summary>
        public bool ImportFile { get; set; }

        /// <summary>
        /// Gets or sets the Mapping
        /// </summary>
        public Dictionary<int, string> Mapping { get; set; }

        /// <summary>
        /// Gets or sets the CreateParentMetadataOption
        /// </summary>
        public bool CreateParentMetadataOption { get; set; }


        /// <summary>
        /// Gets or sets the MetadataTypeAncestrySelected
        /// </summary>
        public string MetadataTypeAncestrySelected { get; set; }

        /// <summary>
        /// Gets or sets the AssociationElementAncestries Ancestry
        /// </summary>
        public Dictionary<long, List<long>> AssociationElementAncestries { get; set; }

    }
}

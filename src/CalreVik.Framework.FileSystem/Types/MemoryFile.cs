using System;
using System.IO;

namespace CalreVik.Framework.FileSystem.Types
{
    /// <summary>
    /// An object representing a file in memory.
    /// </summary>
    public class MemoryFile : IMemoryFile
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MemoryFile" /> class.
        /// </summary>
        /// <param name="filename">Name of the file.</param>
        /// <param name="fileMimeType">Type of the file according to MIME type.</param>
        /// <param name="fileContent">Content of the file.</param>
        public MemoryFile(string filename, string fileMimeType, Stream fileContent)
        {
            // The stream is kept as given, not copied. Its position matters to readers; SaveToDisk
            // rewinds it itself.
            Filename = filename;
            FileContent = fileContent;
            FileMIMEType = fileMimeType;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>
        /// The name of the file.
        /// </value>
        public string Filename { get; set; }

        /// <summary>
        /// Gets or sets the content of the file.
        /// </summary>
        /// <value>
        /// The content of the file.
        /// </value>
        public Stream FileContent { get; set; }
        /// <summary>
        /// Gets or sets the type of the file in MIME format.
        /// </summary>
        /// <value>
        /// The type of the file in MIME format.
        /// </value>
        public string FileMIMEType { get; set; }

        #endregion
    }

}

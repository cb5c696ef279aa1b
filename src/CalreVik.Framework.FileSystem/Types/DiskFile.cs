using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CalreVik.Framework.FileSystem.Types
{
    /// <summary>
    /// A file on the local file system that allows some basic operations.
    /// </summary>
    /// <seealso cref="CalreVik.Framework.FileSystem.Types.IDiskFile" />
    internal class DiskFile : IDiskFile
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of class <see cref="DiskFile"/>.
        /// </summary>
        /// <param name="fullPath">The full path to query the FileSystemInfo of.</param>
        /// <exception cref="ArgumentException"><paramref name="fullPath"/> is represented in an invalid format.</exception>
        public DiskFile(string fullPath) : this(new FileInfo(fullPath))
        {
        }

        /// <summary>
        /// Initializes a new instance of class <see cref="DiskFile"/>.
        /// </summary>
        /// <param name="file">The file info representing the file.</param>
        public DiskFile(FileInfo file)
        {
            // We refind and keep all the file data locally.
            FullName = file.FullName;
            // Name, extension and directory come from the path alone, so they are filled even when
            // the file does not exist.
            Name = file.Name;
            Extension = file.Extension;
            NameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(file.FullName);
            // The directory containing this file.
            Directory = new DiskDirectory(file.Directory);

            // We initialize our local data with those from the an existing file. 
            if (file.Exists)
            {
                // These stay null for a file that did not exist when the object was built. They
                // are not refreshed afterwards.
                Length = file.Length;
                CreationTime = file.CreationTime;
                LastWriteTime = file.LastWriteTime;
            }
        }

        #region Properties

        public string NameWithoutExtension { get; set; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name { get; set; }

        public IDiskDirectory Directory { get; }

        public string Extension { get; }
        public DateTime? LastWriteTime { get; }
        public DateTime? CreationTime { get; }
        public long? Length { get; set; }
        public string FullName { get; }

        #endregion
        #endregion

        #region Public Methods

        public bool Exists()
        {
            return new FileInfo(FullName).Exists;
        }

        /// <summary>
        /// Copies the whole file into memory and rewinds the copy, so the returned stream can be
        /// read from the start and does not hold the file open. shareReadWrite lets the read
        /// succeed while another process has the file open for writing.
        /// </summary>
        public IMemoryFile GetAsMemoryFile(string mimeType, bool shareReadWrite = false)
        {
            var fileStream = new MemoryStream();

            using (var stream = new FileStream(FullName, FileMode.Open, FileAccess.Read, shareReadWrite ? FileShare.ReadWrite : FileShare.Read))
            {
                stream.CopyTo(fileStream);
            }

            fileStream.Seek(0, SeekOrigin.Begin);

            return new MemoryFile(Name, mimeType, fileStream);
        }

        public void Delete()
        {
            new FileInfo(FullName).Delete();
        }

        /// <summary>
        /// Uses binary units and integer division, with no rounding. For example, 1536 bytes gives
        /// "1kB" and 3,000,000 bytes gives "2MB".
        /// </summary>
        public string GetFormattedLength(System.Globalization.CultureInfo culture)
        {
            // Size formatting.
            string[] _frenchSizeSuffixes = { " octets", "ko", "Mo" };
            // French is chosen only for a culture whose two-letter code is "fr". A null culture
            // falls back to English.
            string[] _englishSizeSuffixes = { " bytes", "kB", "MB" };
            string[] sizeSuffixes = culture?.TwoLetterISOLanguageName == "fr" ? _frenchSizeSuffixes : _englishSizeSuffixes;

            // A null Length fails both comparisons and formats as an empty number followed by the
            // bytes suffix.
            if (Length > 1024 * 1024)
                return (Length / (1024 * 1024)).ToString() + sizeSuffixes[2];
            if (Length > 1024)
                return (Length / 1024).ToString() + sizeSuffixes[1];
            else
                return (Length).ToString() + sizeSuffixes[0];
        }

        #endregion
    }
}

/*
 * Stores uploaded attachments as files in one folder under the web root, and serves, duplicates
 * and compares them. Each stored file gets a key made of a second-precision timestamp, an
 * underscore and the logical name; that key is both the physical file name and the value callers
 * keep. UpdateMetadataFileAttachment checks size and extension, then picks a free key and writes
 * the file under a process-wide lock. DuplicateMetadataFileAttachment reads an existing attachment
 * into memory and sends it back through that same path. Reading and copying are allowed only for
 * names that match an entry of the folder's top-level listing.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using CalreVik.Contracts.Constants.UI;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.FileSystem;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.Net;
using CalreVik.Front.BLL.MVC;
using NLog;

// ReSharper disable once SuggestVarOrType_Elsewhere

namespace CalreVik.Front.BLL.FileAttachment
{
    public class MetadataFileAttachmentUpdateService : IMetadataFileAttachmentUpdateService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Folder relative to the web root; every path in this class is built from GetWebRootPath
        /// plus this value.
        /// </summary>
        private static string FileAttachmentPath = UIPathsConsts.UploadedFilesPath;
        /// <summary>
        /// Static, so one lock covers every instance in the process; it makes choosing a free key
        /// and writing the file a single step.
        /// </summary>
        private static readonly object StoreLock = new object();

        private readonly IFileManager _fileManager;
        private readonly IWebsiteHostingHelper _hostingHelper;
        private readonly IDirectoryManager _directoryManager;

        public MetadataFileAttachmentUpdateService(IFileManager fileManager, IWebsiteHostingHelper hostingHelper, 
            IDirectoryManager directoryManager)
        {
            _fileManager = fileManager;
            _hostingHelper = hostingHelper;
            _directoryManager = directoryManager;
        }

        /// <summary>
        /// Return the physical file object corresponding to the provided file name if it's a
        /// valid attached file of the application
        /// </summary>
        /// <param name="physicalName"></param>
        /// <returns></returns>
        public IDiskFile GetAttachedFile(string physicalName)
        {
            // The name is appended to the attachment folder as given, and IsValidAttachedFile
            // checks the combined string.
            string filePath = Path.Combine(GetPhysicalPathForUploadedFiles().FullName, physicalName);
            if (_fileManager.Exists(filePath))
            {
                // Only attached files are authorized to be read to prevent download system files
                if (!IsValidAttachedFile(filePath))
                {
                    throw new FunctionalException(FunctionalExceptionCodesEnum.AttemptToDownloadANonAttachedFile,
                        $"The requested file {filePath} seems to not be an attached file. Aborting operation");
                }

                return _fileManager.GetFile(filePath, false);
            }
            // A name with no file behind it yields null rather than an exception, so callers must
            // handle that case.
            return null;
        }

        private bool IsValidAttachedFile(string filePath)
        {
            // Any filepath not part of the attached files is therefore not an attached file
            return GetAttachedFileList().Any(f => String.Equals(f, filePath, StringComparison.OrdinalIgnoreCase));
        }

        private string[] GetAttachedFileList()
        {
            // Without a search option, Directory.GetFiles lists only files directly inside the
            // folder, not those in subfolders.
            return Directory.GetFiles(Path.Combine(_hostingHelper.GetWebRootPath(), FileAttachmentPath));
        }

        /// <summary>
        /// Duplicate an attached file. Used to ease the process of file copy in the metadata element update
        /// </summary>
        /// <param name="physicalFileName">The file system element path for the original file</param>
        /// <returns>The value of the FileAttachmentEvent property will be null</returns>
        public FileAttachmentUpdateResult DuplicateMetadataFileAttachment(string physicalFileName)
        {
            string physicalFilePath = Path.Combine(GetPhysicalPathForUploadedFiles().FullName, physicalFileName);

            if (File.Exists(physicalFilePath))
            {
                // Only attached files are authorized to be duplicated to prevent copying system files
                if (!IsValidAttachedFile(physicalFilePath))
                {
                    throw new FunctionalException(FunctionalExceptionCodesEnum.AttemptToDownloadANonAttachedFile,
                        $"The requested file {physicalFilePath} seems to not be an attached file. Aborting operation");
                }

                // Strips the prefix that ComputeFileKey adds (yyyy-MM-dd-T-HH-mm-ss followed by an
                // underscore), so the copy keeps the logical name and receives a fresh key of its
                // own; a name without that prefix is left unchanged.
                var filename = Regex.Replace(physicalFileName, "^[0-9]{4}-([0-9]{2}-){2}T-([0-9]{2}-?){3}_", "");

                // Create a copy in memory of the file on disk existing file, to be then saved if needed
                using (FileStream stream = File.OpenRead(physicalFilePath))
                {
                    // SetLength sizes the stream and GetBuffer exposes its backing array, so the
                    // disk bytes land straight in it while Position stays at 0 for the later
                    // reader.
                    MemoryStream newMemoryStream = new MemoryStream();
                    newMemoryStream.SetLength(stream.Length);
                    stream.Read(newMemoryStream.GetBuffer(), 0, (int) stream.Length);
                    var file = new MemoryFile(filename, MimeHelper.GuessMimeType(filename), newMemoryStream);
                    // The copy goes through the same size and extension checks as any upload, so
                    // it can still come back as InvalidSize or InvalidExtension.
                    return UpdateMetadataFileAttachment(file);
                }
            }
            // A missing source file is logged and reported as InternalError, not thrown.
            Logger.Error($"Unable to duplicate attached file with physical name {physicalFileName} because " +
                         $"the file does not exist");
            return new FileAttachmentUpdateResult
            {
                Result = FileAttachmentUpdateResultEnum.InternalError
            };
        }

        public FileAttachmentUpdateResult UpdateMetadataFileAttachment(IMemoryFile file)
        {
            if (file == null)
            {
                throw new ArgumentNullException(nameof(file));
            }

            FileAttachmentUpdateResult result = new FileAttachmentUpdateResult();
            // Set before any check, so the logical name also comes back in the failure results.
            result.LogicalName = file.Filename;

            // To prevent cast or similar error
            if (file.FileContent.Length > 20971520L)
            {
                result.Result = FileAttachmentUpdateResultEnum.InvalidSize;
                return result;
            }

            // Path.GetExtension includes the leading dot and returns an empty string for a name
            // without one; the comparison with the prohibited list ignores case.
            if (UIFileUploads.ProhibitedFileExtensions.Any(e => string.Equals(e, Path.GetExtension(file.Filename),
                StringComparison.OrdinalIgnoreCase)))
            {
                result.Result = FileAttachmentUpdateResultEnum.InvalidExtension;
                return result;
            }

            try
            {
                // On commence par calculer la clé associée au fichier
                string fileKey;
                // Without the lock, two uploads of the same name in the same second could both
                // find one key free, and the second write would replace the first.
                lock (StoreLock)
                {
                    fileKey = ComputeFileKey(file);
                    StoreFile(fileKey, file);
                }

                result.PhysicalFileName = fileKey;
                result.Result = FileAttachmentUpdateResultEnum.Success;
                return result;
            }
            catch (Exception ex)
            {
                // Any failure while choosing the key or writing becomes InternalError, so a
                // non-null file always gets a result object back.
                Logger.Warn(ex, "Unable to process or save new attached file");
                result.Result = FileAttachmentUpdateResultEnum.InternalError;
                return result;
            }
        }
        
        private string ComputeMd5HashFromFile(string fileName)
        {
            // The name is resolved inside the attachment folder; FileMode.Open throws when no such
            // file exists.
            using (var stream = new FileStream(Path.Combine(GetPhysicalPathForUploadedFiles().FullName, fileName),
                FileMode.Open))
            {
                using (var md5 = MD5.Create())
                {
                    return Convert.ToBase64String(md5.ComputeHash(stream));
                }
            }
        }
        
        private string ComputeMd5HashForMemoryFile(MemoryFile memoryFile)
        {
            // Rewinds first because the content may already have been read; hashing leaves the
            // position at the end.
            memoryFile.FileContent.Position = 0;
            using (var md5 = MD5.Create())
            {
                return Convert.ToBase64String(md5.ComputeHash(memoryFile.FileContent));
            }
        }

        public bool IsSameFile(string uploadedFileName, MemoryFile memoryFile)
        {
            if (String.IsNullOrEmpty(uploadedFileName))
            {
                return false;
            }
            
            // Splitting at the first underscore only separates the timestamp prefix, which
            // contains none, from the logical name, which may contain more; that name must equal
            // the memory file's name exactly, case included.
            if (uploadedFileName.Split(new char[] { '_' }, 2)[1] != memoryFile.Filename)
            {
                return false;
            }
            
            // Both contents are hashed only when the names match, and equal hashes count as the
            // same file.
            var md5Upload = ComputeMd5HashFromFile(uploadedFileName);
            var md5Memory = ComputeMd5HashForMemoryFile(memoryFile);

            return md5Upload == md5Memory;
        }

        private string ComputeFileKey(IMemoryFile file)
        {
            // On utilise d'abord le datetime seul pour s'assurer d'avoir un nom non conflictuel
            DateTime timestamp = DateTime.Now;
            string key = timestamp.ToString("yyyy-MM-dd-T-HH-mm-ss") + "_" + file.Filename;
            // While a file with the key exists, the timestamp moves one second later; if the keys
            // for this second and the next are both taken, the name gets the timestamp two seconds
            // ahead.
            while (_fileManager.Exists(Path.Combine(GetPhysicalPathForUploadedFiles().FullName, key)))
            {
                timestamp = timestamp.AddSeconds(1);
                key = timestamp.ToString("yyyy-MM-dd-T-HH-mm-ss") + "_" + file.Filename;
            }
            return key;
        }

        private void StoreFile(string fileName, IMemoryFile file)
        {
            string path = Path.Combine(GetPhysicalPathForUploadedFiles().FullName, fileName);
            _fileManager.SaveToDisk(file, path);
            Logger.Debug($"File {path} have been stored to disk.");
        }

        private IDiskDirectory GetPhysicalPathForUploadedFiles()
        {
            string pathToOriginals = Path.Combine(_hostingHelper.GetWebRootPath(), FileAttachmentPath);
            // Runs before every lookup, so the folder exists before any path is built on it.
            _directoryManager.Create(pathToOriginals);
            return _directoryManager.GetDirectory(pathToOriginals, false);
        }
    }
}

/*
 * Stores uploaded attachments in the upload folder under the web root and hands them back by their
 * stored name. An upload is checked for size and extension, then saved under a process-wide lock
 * with a unique name made of a timestamp, an underscore and the original file name. A file can be
 * read back only when the folder's listing contains it. IsSameFile compares a stored file with an
 * upload by original name and by the MD5 of the content.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using CalreVik.Contracts.Constants.UI;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.FileSystem;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Front.BLL.MVC;
using NLog;

namespace CalreVik.Front.BLL.FileAttachment
{
    public class MetadataFileAttachmentUpdateService : IMetadataFileAttachmentUpdateService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly IFileManager _fileManager;
        private readonly IWebsiteHostingHelper _hostingHelper;
        private readonly IDirectoryManager _directoryManager;
        private static string FileAttachmentPath = UIPathsConsts.UploadedFilesPath;
        /// <summary>
        /// Static, so every instance in the process shares this lock, and choosing a free name and
        /// saving form one step across concurrent uploads.
        /// </summary>
        private static readonly object StoreLock = new object();

        public MetadataFileAttachmentUpdateService(IFileManager fileManager, IWebsiteHostingHelper hostingHelper,
            IDirectoryManager directoryManager)
        {
            _fileManager = fileManager;
            _hostingHelper = hostingHelper;
            _directoryManager = directoryManager;
        }
        
        /// <summary>
        /// <see cref="IMetadataFileAttachmentUpdateService.GetAttachedFile"/>
        /// </summary>
        public IDiskFile? GetAttachedFile(string physicalName)
        {
            // GetPhysicalPathForUploadedFiles calls Create on the folder first, so the listing
            // used later by IsValidAttachedFile reads an existing directory.
            var filePath = Path.Combine(GetPhysicalPathForUploadedFiles().FullName, physicalName);
            if (_fileManager.Exists(filePath))
            {
                // An existing file that isn't among the folder's top-level files, such as one
                // reached through a .. segment, is refused with InvalidRequest.
                if(!IsValidAttachedFile(filePath)){
                    throw new FunctionalException(FunctionalExceptionCodesEnum.InvalidRequest, "The requested file "+filePath +" seems to not be an attached file. Aborting operation");
                }
                return _fileManager.GetFile(filePath);
            }

            return null;
        }

        private bool IsValidAttachedFile(string filePath)
        {
            // Full path strings are compared ignoring case, so the path must be written the way
            // the listing writes it; a path with a .. segment that resolves to a listed file still
            // doesn't match.
            return GetAttachedFileList().Any(f => string.Equals(f, filePath, StringComparison.OrdinalIgnoreCase));
        }

        private string[] GetAttachedFileList()
        {
            return Directory.GetFiles(
                Path.Combine(_hostingHelper.GetWebRootPath(), FileAttachmentPath));
        }

        /// <summary>
        /// <see cref="IMetadataFileAttachmentUpdateService.UpdateMetadataFileAttachment"/>
        /// </summary>

        public FileAttachmentUpdateResult UpdateMetadataFileAttachment(IMemoryFile file)

        {
            if (file == null)
            {
                throw new ArgumentNullException(nameof(file));
            }

            var updateResult = new FileAttachmentUpdateResult();
            // Set first, so every result, rejected ones included, carries the original name.
            updateResult.LogicalName = file.Filename;

            // Rejects contents longer than 20971520 bytes (20 × 1024 × 1024) without saving
            // anything.
            if (file.FileContent.Length > 20971520)
            {
                updateResult.Result = FileAttachmentUpdateResultEnum.InvalidSize;
                return updateResult;
            }
            
            // Path.GetExtension includes the dot, e.g. .EXE for report.EXE, and the comparison
            // ignores case.
            if (UIFileUploads.ProhibitedFileExtensions.Any(e => string.Equals(e, Path.GetExtension(file.Filename), StringComparison.OrdinalIgnoreCase)))
            {
                updateResult.Result =FileAttachmentUpdateResultEnum.InvalidExtension;
                return updateResult;
            }

            try
            {
                string fileName;
                // Without the lock, two uploads with the same name in the same second could both
                // find one key free, and the second save would land on the first file.
                lock (StoreLock)
                {
                    fileName = ComputeFileKey(file);
                    StoreFile(fileName, file);
                }
                updateResult.PhysicalFileName = fileName;
                updateResult.Result = FileAttachmentUpdateResultEnum.Success;
                return updateResult;
            }
            catch (Exception e)
            {
                // Any failure while naming or saving, including the path check in StoreFile, is
                // logged and reported as InternalError rather than thrown.
                Logger.Warn(e, "Unable to process or save new attached file");
                updateResult.Result =FileAttachmentUpdateResultEnum.InternalError;
                return updateResult;
            }
        }
        /// <summary>
        /// Compute MD5 hash of a file
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string ComputeMd5HashFromFile(string fileName)
        {
            using (var stream = new FileStream(Path.Combine(GetPhysicalPathForUploadedFiles().FullName, fileName),
                       FileMode.Open))
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(stream);
                return Convert.ToBase64String(hash);
            }
        }

        /// <summary>
        /// Compute MD5 hash of a memory file
        /// </summary>
        /// <param name="memoryFile"></param>
        /// <returns></returns>
        private string ComputeMd5HashForMemoryFile(MemoryFile memoryFile)
        {
            // Rewinds first so the hash covers the whole content whatever was read before; the
            // stream is left at its end.
            memoryFile.FileContent.Position = 0;
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(memoryFile.FileContent);
                return Convert.ToBase64String(hash);
            }
        }
        /// <summary>
        /// Compare two files based on name and content MD5 hash
        /// </summary>
        /// <param name="uploadedFileName"></param>
        /// <param name="memoryFile"></param>
        /// <returns></returns>
        public bool IsSameFile(string uploadedFileName, MemoryFile memoryFile)
        {
            if (string.IsNullOrEmpty(uploadedFileName)) return false;
            // Splits at the first underscore only, e.g. <timestamp>_my_file.pdf gives my_file.pdf.
            // The timestamp from ComputeFileKey holds no underscore, so the rest is the original
            // name, compared case-sensitively.
            if (uploadedFileName.Split(new[] { '_' }, 2)[1]  != memoryFile.Filename)
            {
                return false;
            }
            return ComputeMd5HashFromFile(uploadedFileName) == ComputeMd5HashForMemoryFile(memoryFile);
        }

        /// <summary>
        /// Generate the physical file name for an attached file
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        private string ComputeFileKey(IMemoryFile file)
        {
            // Local time to the second; the format uses dashes and a literal T, so the key holds
            // no colons or underscores before the separator.
            var timestamp = DateTime.Now;
            var key = timestamp.ToString("yyyy-MM-dd-T-HH-mm-ss") + "_" + file.Filename;
            // E.g. two uploads of a.pdf in the same second: the second finds the first key taken
            // and moves one second ahead, repeating until a free name is found.
            while (_fileManager.Exists(Path.Combine(GetPhysicalPathForUploadedFiles().FullName, key)))
            {
                timestamp = timestamp.AddSeconds(1);
                key = timestamp.ToString("yyyy-MM-dd-T-HH-mm-ss") + "_" + file.Filename;
            }
            return key;
        }

        /// <summary>
        /// Store a file locally on disk
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="file"></param>
        private void StoreFile(string fileName, IMemoryFile file)
        {
            
            var directoryPath = GetPhysicalPathForUploadedFiles().FullName;
            var filePath = Path.Combine(directoryPath, fileName);
            // The file name comes from the upload, so separators in it can move the path: e.g.
            // a/../../x.pdf makes the key resolve above the folder, and the key is refused.
            if (!IsInsideDirectory(filePath, directoryPath))
            {
                throw new ArgumentException("The file name " + fileName + " does not resolve to a location inside the upload folder.", nameof(fileName));
            }
            _fileManager.SaveToDisk(file, filePath);
            Logger.Debug("File "+filePath + " have been stored to disk.");
        }

        private static bool IsInsideDirectory(string path, string directory)
        {
            var basePath = Path.GetFullPath(directory);
            // The trailing separator stops a sibling such as uploads2 from passing as inside
            // uploads.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(path).StartsWith(basePath, StringComparison.Ordinal);
        }

        private IDiskDirectory GetPhysicalPathForUploadedFiles()
        {
            var filePath = Path.Combine(_hostingHelper.GetWebRootPath(), FileAttachmentPath);
            // Create runs on every access before the folder is returned.
            _directoryManager.Create(filePath);
            return _directoryManager.GetDirectory(filePath);
        }
    }
}

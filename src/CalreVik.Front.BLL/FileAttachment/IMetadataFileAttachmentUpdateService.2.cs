using CalreVik.Framework.FileSystem.Types;

namespace CalreVik.Front.BLL.FileAttachment
{
    /// <summary>
    ///     Interface to attached files to metadata
    /// </summary>
    public interface IMetadataFileAttachmentUpdateService
    {
        FileAttachmentUpdateResult DuplicateMetadataFileAttachment(string physicalFileName);

        /// <summary>
        ///     Update the attachment file uploaded by the user
        /// </summary>
        /// <param name="file">Memory file</param>
        /// <returns>Result</returns>
        FileAttachmentUpdateResult UpdateMetadataFileAttachment(IMemoryFile file);

        /// <summary>
        ///     Check if the uploaded file has the same physical name
        /// </summary>
        /// <param name="uploadedFileName">File name</param>
        /// <param name="memoryFile">The memory file</param>
        /// <returns>true / false</returns>
        bool IsSameFile(string uploadedFileName, MemoryFile memoryFile);

        /// <summary>
        ///     Get the attachment file depending of its physical name
        /// </summary>
        /// <param name="physicalName">Attachment file physical name</param>
        /// <returns>Attachment file</returns>
        IDiskFile GetAttachedFile(string physicalName);
    }
}

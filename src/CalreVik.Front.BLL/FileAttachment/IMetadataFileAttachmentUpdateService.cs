/*
 * Contract for duplicating or updating a metadata file attachment, comparing an upload with a
 * memory file, and looking one up by physical name, which may yield null.
 */
using CalreVik.Framework.FileSystem.Types;

namespace CalreVik.Front.BLL.FileAttachment;

public interface IMetadataFileAttachmentUpdateService
{
    FileAttachmentUpdateResult DuplicateMetadataFileAttachment(string physicalFileName);
    FileAttachmentUpdateResult UpdateMetadataFileAttachment(IMemoryFile file);
    bool IsSameFile(string uploadedFileName, MemoryFile memoryFile);

    IDiskFile? GetAttachedFile(string physicalName);
}

/*
 * Carries a file attachment update's outcome plus its physical and logical file names.
 */
using CalreVik.Framework.FileSystem;

namespace CalreVik.Front.BLL.FileAttachment
{
    public class FileAttachmentUpdateResult
    {
        public FileAttachmentUpdateResultEnum Result;
        public string PhysicalFileName;
        public string LogicalName;
    }
}

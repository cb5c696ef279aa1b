namespace CalreVik.Front.BLL.FileAttachment
{
    public class FileAttachmentUpdateResult
    {
        public FileAttachmentUpdateResultEnum Result;
        public string PhysicalFileName;
        public string LogicalName;
    }
}

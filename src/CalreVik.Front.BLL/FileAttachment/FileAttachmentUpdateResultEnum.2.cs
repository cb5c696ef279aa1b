/*
 * Lists the outcomes of updating a file attachment, each bound to a localized description in the
 * Enum.FileAttachmentUpdateResult group, with a key equal to the member name.
 */
using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.Front.BLL.FileAttachment
{
    /// <summary>
    ///     Result of attachment file update
    /// </summary>
    public enum FileAttachmentUpdateResultEnum
    {
        [LocalizedDescription("Enum.FileAttachmentUpdateResult", "InvalidExtension")]
        InvalidExtension,

        [LocalizedDescription("Enum.FileAttachmentUpdateResult", "InvalidSize")]
        InvalidSize,

        [LocalizedDescription("Enum.FileAttachmentUpdateResult", "InternalError")]
        InternalError,

        [LocalizedDescription("Enum.FileAttachmentUpdateResult", "NoChange")]
        NoChange,

        /// <summary>
        /// Success is declared last, so its implicit value is 4: InvalidExtension 0, InvalidSize 1,
        /// InternalError 2, NoChange 3.
        /// </summary>
        [LocalizedDescription("Enum.FileAttachmentUpdateResult", "Success")]
        Success
    }
}

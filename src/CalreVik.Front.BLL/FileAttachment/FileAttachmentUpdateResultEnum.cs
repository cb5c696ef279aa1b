/*
 * Outcomes of a file attachment update, each tagged with a localized description. Unlike
 * PictureUpdateResult it has NoChange and no picture or resolution members, and InvalidExtension
 * (0) is the default.
 */
using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.Front.BLL.FileAttachment;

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
        [LocalizedDescription("Enum.FileAttachmentUpdateResult", "Success")]
        Success
    }

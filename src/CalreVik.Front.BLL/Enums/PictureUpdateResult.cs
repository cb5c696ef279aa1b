/*
 * Lists the outcomes a picture update can report, from rejection reasons through InternalError to
 * Success. Members take implicit values 0 to 5, so the default value is NotAPicture rather than
 * Success.
 */
using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.Front.BLL.Enums;

public enum PictureUpdateResult
{
    /// <summary>
    /// Each member carries LocalizedDescription with one shared group string and the member's own
    /// name as key.
    /// </summary>
    [LocalizedDescription("Enum.PictureUpdateResult", "NotAPicture")]
    NotAPicture,
    [LocalizedDescription("Enum.PictureUpdateResult", "InvalidExtension")]
    InvalidExtension,
    [LocalizedDescription("Enum.PictureUpdateResult", "InvalidSize")]
    InvalidSize,
    [LocalizedDescription("Enum.PictureUpdateResult", "InvalidResolution")]
    InvalidResolution,
    [LocalizedDescription("Enum.PictureUpdateResult", "InternalError")]
    InternalError,
    [LocalizedDescription("Enum.PictureUpdateResult", "Success")]
    Success
}

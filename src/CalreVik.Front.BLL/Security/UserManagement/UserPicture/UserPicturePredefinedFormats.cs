/*
 * Defines the three JPEG sizes a user picture is stored in, each with the key used in its file
 * name. GetList returns them smallest first. For example, key "abc" at Medium is stored as
 * "abc_medium" plus the Jpg extension.
 */
using CalreVik.Framework.ImageProcessing.ImageTypes;

namespace CalreVik.Front.BLL.Security.UserManagement.UserPicture
{
    public static class UserPicturePredefinedFormats
    {
        public static IEnumerable<UserPictureFormat> GetList()
        {
            return new[] { Thumbnail, Medium, Large };
        }

        public static UserPictureFormat Thumbnail = new UserPictureFormat(width: 88, height: 113, format: ImageTypeDefinitions.Jpg, stringKey: "thumbnail");

        public static UserPictureFormat Medium = new UserPictureFormat(width: 175, height: 225, format: ImageTypeDefinitions.Jpg, stringKey: "medium");

        public static UserPictureFormat Large = new UserPictureFormat(width: 700, height: 900, format: ImageTypeDefinitions.Jpg, stringKey: "large");
    }
}

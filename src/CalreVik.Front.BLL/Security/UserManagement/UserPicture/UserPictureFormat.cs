/*
 * Adds a StringKey to PictureFormat that names each size's picture file. The internal constructor
 * limits instance creation to this assembly.
 */
using CalreVik.Framework.ImageProcessing;
using CalreVik.Framework.ImageProcessing.ImageTypes;

namespace CalreVik.Front.BLL.Security.UserManagement.UserPicture
{
    public class UserPictureFormat : PictureFormat
    {
        public string StringKey { get; }
        internal UserPictureFormat(int width, int height, IImageType format, string stringKey)
            : base(width, height, format)
        {
            StringKey = stringKey;
        }
    }
}

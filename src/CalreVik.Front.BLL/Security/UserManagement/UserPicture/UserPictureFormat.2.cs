/*
 * Defines the picture sizes kept for each user. Each format is a PictureFormat plus a StringKey
 * that names it in picture file names. Three JPEG formats are predefined: 88×113, 175×225 and
 * 700×900. The constructor is internal, so code outside this assembly can only use these formats.
 */
using System.Collections.Generic;
using CalreVik.Framework.ImageProcessing;
using CalreVik.Framework.ImageProcessing.ImageTypes;

namespace CalreVik.Front.BLL.Security.UserManagement.UserPicture
{
    public class UserPictureFormat : PictureFormat
    {
        public string StringKey { get; }

        internal UserPictureFormat( int width , int height , IImageType format , string stringKey ) : base( width , height , format )
        {
            StringKey = stringKey;
        }
    }

    public static class UserPicturePredefinedFormats
    {
        public static UserPictureFormat Thumbnail = new UserPictureFormat( 88 , 113 , ImageTypeDefinitions.Jpg , "thumbnail" );
        public static UserPictureFormat Medium = new UserPictureFormat( 175 , 225 , ImageTypeDefinitions.Jpg , "medium" );
        public static UserPictureFormat Large = new UserPictureFormat( 700 , 900 , ImageTypeDefinitions.Jpg , "large" );

        /// <summary>
        /// Builds a new array on each call, ordered from smallest to largest.
        /// </summary>
        public static IEnumerable<UserPictureFormat> GetList()
        {
            return new[] { Thumbnail , Medium , Large };
        }
    }
}

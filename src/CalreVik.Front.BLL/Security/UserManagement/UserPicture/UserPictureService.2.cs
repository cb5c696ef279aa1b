/*
 * Resolves the web path of a user's picture in a given format by looking in the pictures folder
 * under the web root for a file named from the user's PictureKey and the format. If there is no
 * key or no matching file, GetForUser falls back to the default picture path for that format, or
 * to null when the default is not allowed. A found file gets its last-write time appended as a
 * query string. GetPictureForScale, GetPhysicalPathForPictures and GetExpectedPictureName are the
 * lookup steps GetForUser relies on, and they are also public.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.Contracts.Constants.UI;
using CalreVik.Framework.FileSystem;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Front.BLL.MVC;
using NLog;

namespace CalreVik.Front.BLL.Security.UserManagement.UserPicture
{
    public class UserPictureService : IUserPictureService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Static and shared by all instances; it serves both as the folder under the web root and
        /// as the middle part of the returned paths.
        /// </summary>
        private static string UsersPicturePath = UIPathsConsts.UserPicturesDefaultPath;
        private readonly IWebsiteHostingHelper _hostingHelper;
        private readonly IDirectoryManager _directoryManager;

        public UserPictureService( IWebsiteHostingHelper hostingHelper , IDirectoryManager directoryManager )
        {
            _hostingHelper = hostingHelper;
            _directoryManager = directoryManager;
        }

        /// <summary>
        /// With allowDefault false, the result is null whenever no picture file is found. Example:
        /// key "abc" with Thumbnail looks for "abc_thumbnail" plus the Jpg type's extension, and
        /// returns the separator, the pictures path, the separator and that file name.
        /// </summary>
        public string GetForUser( IUserExtendedInfos user , UserPictureFormat format , bool allowDefault = true )
        {
            var picture = allowDefault ? GetDefaultPicture( format ) : null;

            if( string.IsNullOrWhiteSpace( user.PictureKey ) )
            {
                Logger.Trace( "Picture key is null for user " + user.PrintableIdentifier + ", picture search will be aborted" );

                return picture;
            }

            var foundPictures = GetPictureForScale(user.PictureKey, format).ToList();

            if( !foundPictures.Any() )
            {

                Logger.Info( "No picture of type " + format.StringKey + " found for user " + 
                             user.PrintableIdentifier + " with picturekey "+ user.PictureKey );

            }
            else
            {
                // Name matching ignores case, so more than one file can match when the file system
                // keeps names that differ only in case.
                if(foundPictures.Count > 1)
                {
                    Logger.Debug( "Found more than one matching file for " + format.StringKey + 
                                        " found for user " + user.PrintableIdentifier + 
                                        " with picturekey " + user.PictureKey + 
                                        ". Found " + foundPictures.Count + " files. The last one will be returned" );                   
                }

                // Only the last match is used, in the order the directory manager returns files.
                var foundPicture = foundPictures.Last();
                
                // Built with Path.DirectorySeparatorChar, so the separator follows the platform
                // the site runs on.
                picture = $"{Path.DirectorySeparatorChar}{UsersPicturePath}{Path.DirectorySeparatorChar}{foundPicture.Name}";

                // Appends the write time as "?yyyyMMddHHmm", so the returned path changes whenever
                // the file is rewritten.
                if( foundPicture.LastWriteTime != null )
                    picture += "?" + ( foundPicture.LastWriteTime )?.ToString( "yyyyMMddHHmm" );

            }

            return picture;
        }

        public IEnumerable<IDiskFile> GetPictureForScale( string pictureKey , UserPictureFormat format )
        {
            IDiskDirectory directoryToTest = GetPhysicalPathForPictures();

            // The expected name is rebuilt inside the predicate for each file, and the matches are
            // compared ignoring case.
            return _directoryManager.GetFilesFromDirectory( directoryToTest , f => f.Name.Equals( GetExpectedPictureName( pictureKey , format ) , StringComparison.OrdinalIgnoreCase ) ).ToList();
        }

        public IDiskDirectory GetPhysicalPathForPictures()
        {
            var webRootPath = _hostingHelper.GetWebRootPath();

            return _directoryManager.GetDirectory( Path.Combine( webRootPath , UsersPicturePath ) );
        }

        public string GetExpectedPictureName( string pictureKey , UserPictureFormat format )
        {
            // The name is the key, an underscore, the format's StringKey, then the image type's
            // extension.
            return pictureKey + "_" + format.StringKey + format.Type.Extension;
        }

        private string GetDefaultPicture( UserPictureFormat format )
        {
            // Only builds the path, from "default_" plus the StringKey and extension; it does not
            // check that the file exists.
            return $"{Path.DirectorySeparatorChar}{UsersPicturePath}{Path.DirectorySeparatorChar}default_{format.StringKey}{format.Type.Extension}";
        }
    }
}

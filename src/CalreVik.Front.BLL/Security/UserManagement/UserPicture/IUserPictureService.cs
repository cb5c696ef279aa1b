/*
 * Contract for resolving user pictures: a default color for each user, a picture string for a user
 * in a given format, the disk files that match a picture key and format, the expected file name,
 * and the directory that holds pictures.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.Framework.FileSystem.Types;

using System.Collections.Generic;

namespace CalreVik.Front.BLL.Security.UserManagement.UserPicture
{
    public interface IUserPictureService
    {
        string GetDefaultColorForUser(IUserExtendedInfos user);
        string GetForUser(IUserExtendedInfos user, UserPictureFormat format);
        IEnumerable<IDiskFile> GetPictureForScale(string pictureKey, UserPictureFormat format);
        string GetExpectedPictureName(string pictureKey, UserPictureFormat format);
        IDiskDirectory GetPhysicalPathForPictures();
    }
}

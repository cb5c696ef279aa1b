/*
 * Contract for replacing a user's picture from an in-memory file and for deleting that user's
 * stored pictures; both signatures match those on IUserManagementService.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Front.BLL.Enums;

namespace CalreVik.Front.BLL.Security.UserManagement.UserPicture
{
    public interface IUserPictureUpdateService
    {
        void DeleteUserPictures(IUserInfos userInfos);
        PictureUpdateResult UpdateUserPicture(IUserInfos userInfos, IMemoryFile picture, long actingUserId);
    }
}

/*
 * Extends user info with identity, a picture key, group memberships, roles, settings and a default
 * language; every member except PictureKey is get-only, so those members cannot be replaced
 * through this interface.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Core.Entities.Users.UserSettings;

namespace CalreVik.BLL.Core.Entities.Users
{
    public interface IUserExtendedInfos : IUserInfos, IIdentifiable
    {
        string PictureKey { get; set; }
        ICollection<UserInUserGroup> UserInUserGroups { get; }
        List<UserRole> UserRoles { get; }
        UserSettingObject UserSettings { get; }
        Language DefaultLanguage { get; }
    }
}

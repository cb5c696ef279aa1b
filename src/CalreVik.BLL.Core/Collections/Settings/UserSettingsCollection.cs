/*
 * Settings collection for UserSetting entries that also carries the user they belong to. The user
 * is assigned after the base constructor has already loaded the settings, and nothing checks that
 * the two match.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.Users.UserSettings;

namespace CalreVik.BLL.Core.Collections.Settings
{
    public class UserSettingsCollection : SettingsCollection<UserSetting>
    {
        public IUserExtendedInfos User { get; set; }

        public UserSettingsCollection(IUserExtendedInfos user)
            : base()
        {
            User = user;
        }

        public UserSettingsCollection(IUserExtendedInfos user, IEnumerable<UserSetting> settingCollection)
            : base(settingCollection)
        {
            User = user;
        }
    }
}

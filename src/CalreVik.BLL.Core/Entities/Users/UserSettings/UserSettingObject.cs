/*
 * Gives typed read access to a user's startup settings and a way to clear them, working directly
 * on the UserSettingsCollection it is given. Reads parse the stored strings by key.
 * ResetStartUpRights deletes the same three keys the properties read.
 */
using CalreVik.BLL.Core.Collections.Settings;
using CalreVik.BLL.Core.Utilities;

namespace CalreVik.BLL.Core.Entities.Users.UserSettings
{
    public class UserSettingObject : IUserSettingObject
    {
        private readonly UserSettingsCollection _settingsCollection;
        private readonly SettingHelper _settingHelper;

        public UserSettingObject(UserSettingsCollection settingsCollection)
        {
            _settingsCollection = settingsCollection;
            _settingHelper = new SettingHelper();
        }

        /// <summary>
        /// Read as a nullable long through the collection's typed getter. The raw strings behind
        /// the two list properties are instead split into ids by SettingHelper.ToArray.
        /// </summary>
        public long? StartupDomain =>
            this._settingsCollection.GetSettingValueAs<long>("Usr_SelectedStartupDomain", true);
        public IEnumerable<long> StartupRoles
        {
            get
            {
                var valueAsString =
                    this._settingsCollection.GetSettingValue("Usr_SelectedStartupRoles", true);
                return _settingHelper.ToArray(valueAsString);
            }
        }

        public IEnumerable<long> StartupPortalDomainIds
        {
            get
            {
                var valueAsString =
                    this._settingsCollection.GetSettingValue("Usr_SelectedPortalStartupDomains", true);
                return _settingHelper.ToArray(valueAsString);
            }
        }


        public void ResetStartUpRights()
        {
            // Deletes act on the shared collection, so the owning User's UserSettings reflects the
            // removal at once.
            this._settingsCollection.DeleteSettingValue("Usr_SelectedStartupRoles");
            this._settingsCollection.DeleteSettingValue("Usr_SelectedStartupDomain");
            this._settingsCollection.DeleteSettingValue("Usr_SelectedPortalStartupDomains");
        }
    }
}

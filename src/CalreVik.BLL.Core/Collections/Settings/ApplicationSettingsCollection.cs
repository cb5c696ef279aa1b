/*
 * Settings collection for ApplicationSetting entries that adds no behaviour of its own. The
 * sequence constructor loads through the base class, where a later entry with the same key
 * replaces an earlier one.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Settings;

namespace CalreVik.BLL.Core.Collections.Settings
{
    public class ApplicationSettingsCollection : SettingsCollection<ApplicationSetting>
    {
        public ApplicationSettingsCollection()
            : base()
        {
        }


        public ApplicationSettingsCollection(IEnumerable<ApplicationSetting> settingCollection)
            : base(settingCollection)
        {
        }


    }
}

using System;
using System.Globalization;
using Autofac;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Services.Portal;
using CalreVik.Tests.Database;
using Xunit;

namespace CalreVik.Tests.FrontUI.Administration
{
    /// <summary>
    /// The administration controllers (states, workflows, metadata types, association definitions) stamp the portal
    /// menu after a change; the menu rebuilds the cached one when the stamp is newer than its calculation date.
    /// </summary>
    [Collection("BackEnd")]
    public class PortalMenuUpdateStampTests
    {
        private readonly BackEndFixture _backEnd;

        public PortalMenuUpdateStampTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        [Fact]
        public void Stamping_the_portal_menu_moves_its_last_update_setting_to_now_in_round_trip_format()
        {
            var settings = _backEnd.Container.Resolve<IApplicationSettingService>();
            var before = DateTime.UtcNow;

            _backEnd.Container.Resolve<IPortalMenuService>().SetPortalMenuLastDateTimeUpdate();

            settings.ClearCache();
            var stamp = DateTime.ParseExact(settings.GetSettingValue("PortalMenu_LastDateTimeUpdate"), "O",
                CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            Assert.Equal(DateTimeKind.Utc, stamp.Kind);
            Assert.InRange(stamp, before, DateTime.UtcNow);
        }
    }
}

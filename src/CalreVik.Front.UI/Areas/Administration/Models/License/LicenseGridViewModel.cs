/*
 * Builds one licence grid row from a licence key model, deriving expiry flags and an information
 * text that depends on the licence type.
 */
using CalreVik.BLL.Services.Licence;
using CalreVik.Framework.Helpers;
using System;

namespace CalreVik.Front.UI.Areas.Administration.Models.License
{
    public class LicenseGridViewModel
    {
        public string Society { get; set; }

        public string Module { get; set; }

        public DateTime ExpirationDate { get; set; }

        public string LicenseKey { get; set; }

        public string Information { get; set; }

        public bool LastLicenceMonth { get; set; }

        public bool ExpiredLicence { get; set; }

        public void Load(LicenceKeyModel license)
        {
            Society = license.ClientName;
            ExpirationDate = license.ExpirationDate.Date;
            // Counts whole days from now to the expiry date. An expiry 20 days away gives 20,
            // which is under 30, so the flag is true; an expiry in the past gives a negative count
            // and is flagged as well.
            LastLicenceMonth = ExpirationDate.Subtract(DateTime.Now).Days < 30;
            ExpiredLicence = license.ExpirationDate.IsExpired;

            // Information depends on the runtime licence type: the user count, the connectivity
            // name or the authentication name. For any other type it stays null.
            if (license is LicenceKeyAppModel keyModel)
                Information = keyModel.UsersNumber.ToString();

            if (license is LicenceKeyConnectivityModel connectivityModel)
                Information = connectivityModel.ConnectivityName;

            if (license is LicenceKeyAuthenticationModel authenticationModel)
                Information = authenticationModel.AuthenticationName;

            LicenseKey = license.LicenseKey;

            Module = EnumTools.GetDescription(license.ModuleCode);
        }
    }
}

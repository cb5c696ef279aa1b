/*
 * Turns a licence key model into one grid row: client name, module description, expiration date,
 * key, two expiry flags, and an information column that depends on the licence kind.
 */
using System;
using CalreVik.BLL.Services.Licence;
using CalreVik.Framework.Helpers;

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
			ExpirationDate     = license.ExpirationDate.Date;
			// `TimeSpan.Days` truncates toward zero. An expiry 29 days and 23 hours away gives 29,
			// so the flag is true. A date already past gives a negative value, which is also true.
			LastLicenceMonth = ExpirationDate.Subtract(DateTime.Now).Days < 30;
			ExpiredLicence = license.ExpirationDate.IsExpired;
			
			// The three checks are independent. A licence of none of these kinds leaves
			// `Information` null, and if several matched, the last one would win.
			if(license is LicenceKeyAppModel appLicense)
			{
				Information = appLicense.UsersNumber.ToString();
			}

			if(license is LicenceKeyConnectivityModel connectivityLicense)	
			{
				Information = connectivityLicense.ConnectivityName;
			}
			
			if(license is LicenceKeyAuthenticationModel authenticationLicense)	
			{
				Information = authenticationLicense.AuthenticationName;
			}

			LicenseKey = license.LicenseKey;
			Module     = license.ModuleCode.GetDescription();
		}
	}
}

/*
 * Carries a licence key string for the licence form. The parameterless constructor lets model
 * binding create the model without the HTTP context accessor.
 */
using CalreVik.Front.BLL.MVC.Models;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.Administration.Models.License
{
	public class LicenseActionViewModel : CalreVikViewModelBase
	{
		public LicenseActionViewModel(
			IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
		{
		}

		public LicenseActionViewModel()
		{ }

        public string License { get; set; }		
	}
}

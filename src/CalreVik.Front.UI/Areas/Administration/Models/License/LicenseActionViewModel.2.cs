/*
 * Form model that carries a single licence string for the licence action view.
 */
using CalreVik.BLL.Services.Licence;
using CalreVik.Front.BLL.MVC.Models;

namespace CalreVik.Front.UI.Areas.Administration.Models.License
{
	public class LicenseActionViewModel : CalreVikViewModelBase
	{
		public string License { get; set; }
	}
}

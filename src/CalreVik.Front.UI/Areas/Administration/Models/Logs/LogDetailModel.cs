/*
 * Page model that names one log file both by its short name and by its full name, on top of the
 * shared view model base.
 */
using CalreVik.Front.BLL.MVC.Models;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.Administration.Models.Logs
{
	public class LogDetailModel : CalreVikViewModelBase
	{
		public LogDetailModel(
			IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
		{
		}
				
		public string Filename { get; set; }		
		public string FullFilename { get; set; }
	}
}

/*
 * Base model for a single log file view, holding the file's name and its full name.
 */
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.Helpers;

namespace CalreVik.Front.UI.Areas.Administration.Models.Logs
{
	public class LogDetailModel: CalreVikViewModelBase
	{
		public string Filename { get; set; }

		public string FullFilename { get; set; }
	}
}

/*
 * A log detail that also carries the file's text content.
 */
using CalreVik.Framework.FileSystem.Types;

namespace CalreVik.Front.UI.Areas.Administration.Models.Logs
{
	public class LogContentModel:LogDetailModel
	{
		public string Content { get; set; }
	}
}

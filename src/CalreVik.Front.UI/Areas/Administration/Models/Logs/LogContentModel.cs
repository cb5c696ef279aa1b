/*
 * Extends the log detail model with the log's text content, alongside the inherited file names.
 */
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.Administration.Models.Logs
{
	public class LogContentModel : LogDetailModel
	{
		public LogContentModel(
			IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
		{
		}
				
		public string Content { get; set; }	
	}
}

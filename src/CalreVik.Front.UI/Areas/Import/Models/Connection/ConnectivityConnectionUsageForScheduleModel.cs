/*
 * Lists the schedules that use one connection, which is identified by its id and label. Schedules
 * starts empty, so a connection that no schedule uses gives an empty list.
 */
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Import.Models.Connection
{
	public class ConnectivityConnectionUsageForScheduleModel
	{
		public ConnectivityConnectionUsageForScheduleModel()
		{
			Schedules = new List<ScheduleWithLinkViewModel>();
		}

		public long ConnectionId { get; set; }

		public string ConnectionLabel { get; set; }

		public List<ScheduleWithLinkViewModel> Schedules { get; set; }

	}
}

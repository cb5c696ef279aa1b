/*
 * Wraps a schedule as a popin element keyed by its id, with its alias as the text.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.Front.BLL.Popin;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.Import.Models.Connection
{
	public class ScheduleWithLinkViewModel : PopinElementUsingDependencyModelBase
	{
		public ScheduleWithLinkViewModel()
		{
		}

		public long ScheduleId { get; set; }

		public void Load(CalreVik.BLL.Core.Entities.Scheduler.Schedule schedule, bool userHasConnectivityRights, IUrlHelper urlHelper)
		{
			ScheduleId = schedule.Id.Value;
			// Users without connectivity rights get an empty URL instead of a link to the
			// schedule's history.
			string url = userHasConnectivityRights
				? urlHelper.Action("History", "ScheduleHistory", new { area = "Import", id = schedule.Id })
				: string.Empty;

			base.Load(schedule.Alias, url);
		}
	}
}

/*
 * Collects grid rows describing connections. Each row holds the connector's name, its sharing flag
 * and the creator's full name, which is looked up through the user service.
 */
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Abstractions;

namespace CalreVik.Front.UI.Areas.Import.Models.Connection
{
	public class DuplicateConnectionModel
	{
		/// <summary>
		/// Stays null until the first AddConnection call creates it.
		/// </summary>
		public List<ConnectivityConnectionGridViewModel> Connections { get; set; }

		public void AddConnection(ScheduleConnector connector, IUserService userService)
		{
			// CreationUserId.Value requires the connector to carry a creation user id.
			var connection = new ConnectivityConnectionGridViewModel
			{
				Name = connector.Name,
				CreationName = userService.GetById(connector.CreationUserId.Value, false, false).FullName,
				IsShared = connector.IsShared
			};

			if (Connections is null)
			{
				Connections = new List<ConnectivityConnectionGridViewModel>();
			}

			Connections.Add(connection);
		}
	}
}

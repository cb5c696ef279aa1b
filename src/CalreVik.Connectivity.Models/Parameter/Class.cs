/*
 * Holds key/value settings for a connectivity run; ElementsToScan defaults to
 * DatabaseElementsEnum.All and the parameter list starts empty.
 */
using System.Collections.Generic;

namespace CalreVik.Connectivity.Models.Parameter
{
	public class ConnectivityParameter
	{
		public string? Key { get; set; }
		public string? Value { get; set; }
	}
	public class ConnectivityParameters
	{
		public ConnectivityParameters()
		{
			ElementsToScan = Cartography.Elements.Databases.DatabaseElementsEnum.All;
			Parameters = new List<ConnectivityParameter>();
		}
		public IEnumerable<ConnectivityParameter> Parameters { get; set; }
		public Cartography.Elements.Databases.DatabaseElementsEnum ElementsToScan { get; set; }
	}
}

/*
 * An order record shaped for a grid, with optional freight, dates, shipping details and employee.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace CalreVik.Front.UI.Models.Shared.DynamicGrid
{
    public class OrderViewModel
	{
		public int OrderID { get; set; }
		public string CustomerID { get; set; }
		public string ContactName { get; set; }
		public decimal? Freight { get; set; }

		public string ShipAddress { get; set; }

		/// <summary>
		/// OrderDate is nullable, so a missing value binds as null and Required can reject it.
		/// </summary>
		[Required]
		public DateTime? OrderDate { get; set; }

		public DateTime? ShippedDate { get; set; }

		public string ShipCountry { get; set; }
		public string ShipCity { get; set; }
		public string ShipName { get; set; }
		public int? EmployeeID { get; set; }
	}
}

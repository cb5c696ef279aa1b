/*
 * Holds the data for the dashboard graph of instances added and updated per week, keyed by date,
 * along with the X-axis dates and the graph's maximum value.
 */
using System;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Dashboard.Models
{
    public class DashboardStatisticsGraphViewModel
    {
        /// <summary>
        /// Both dictionaries and the axis list start empty so callers can add entries at once;
        /// NumberMaxForGraph stays 0 until it is assigned.
        /// </summary>
        public DashboardStatisticsGraphViewModel()
        {
            NumbersOfMetadataInstancesAddedByWeeks = new Dictionary<DateTime, long>();            
            NumbersOfMetadataInstancesUpdatedByWeeks = new Dictionary<DateTime, long>();
            AxeX = new List<DateTime>();
        }

        public List<DateTime> AxeX { get; set; }
        
        public long NumberMaxForGraph { get; set; }
        public Dictionary<DateTime, long> NumbersOfMetadataInstancesAddedByWeeks { get; set; }        
        public Dictionary<DateTime, long> NumbersOfMetadataInstancesUpdatedByWeeks { get; set; }
    }
}

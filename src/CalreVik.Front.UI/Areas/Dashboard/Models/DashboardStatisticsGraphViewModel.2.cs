using System;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Dashboard.Models
{
    /// <summary>
    /// Weekly chart data, keyed by a DateTime per week; all collections start empty.
    /// </summary>
    public class DashboardStatisticsGraphViewModel
    {
        public DashboardStatisticsGraphViewModel()
        {
            // Added and updated counts use separate dictionaries; an entry can exist in one and be
            // missing from the other.
            NumbersOfMetadataInstancesAddedByWeeks = new Dictionary<DateTime, long>();
            NumbersOfMetadataInstancesUpdatedByWeeks = new Dictionary<DateTime, long>();
            AxeX = new List<DateTime>();
        }
        /// <summary>
        /// Gets or sets a list of the x axe of the graph
        /// </summary>
        public List<DateTime> AxeX { get; set; }
        /// <summary>
        /// Gets or sets a max for the graph
        /// </summary>
        public long NumberMaxForGraph { get; set; }
        /// <summary>
        /// Gets or sets a list of the numbers of instance added by week
        /// </summary>
        public Dictionary<DateTime, long> NumbersOfMetadataInstancesAddedByWeeks { get; set; }
        /// <summary>
        /// Gets or sets a list of the numbers of instance updated by week
        /// </summary>
        public Dictionary<DateTime, long> NumbersOfMetadataInstancesUpdatedByWeeks { get; set; }
    }
}

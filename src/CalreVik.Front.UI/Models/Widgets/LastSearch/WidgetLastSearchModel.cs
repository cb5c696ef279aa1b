#region Using directives

using System;
using System.Collections.Generic;

#endregion

namespace CalreVik.Front.UI.Models.Widgets.LastSearch
{
    /// <summary>
    /// Widget for latest search performed by current user
    /// </summary>
    public class WidgetLastSearchModel
    {          
        /// <summary>
        /// Instantiates a new instance of WidgetLastSearchModel
        /// </summary>
        public WidgetLastSearchModel()
        {            
            // The list starts empty, so a widget with no past searches can be iterated without a
            // null check.
            LatestSearchesPerformed = new List<WidgetLastSearchPerformedModel>();
        }

        /// <summary>
        /// List of latest searche performed by user
        /// </summary>
        public List<WidgetLastSearchPerformedModel> LatestSearchesPerformed { get; set; }
    }

    /// <summary>
    /// Widget last search performed model
    /// </summary>
    public class WidgetLastSearchPerformedModel
    {
        /// <summary>
        /// Search text
        /// </summary>
        public string SearchText { get; set; }

        /// <summary>
        /// Redirect url
        /// </summary>
        public string RedirectUrl { get; set; }

        /// <summary>
        /// Search date
        /// </summary>
        public DateTime? SearchDate { get; set; }

        /// <summary>
        /// True if it is AI search, false otherwise
        /// </summary>
        public bool IsAiSearch { get; set; }
    }
}

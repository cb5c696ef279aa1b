/*
 * Holds the favorite entries of the last favorites updates widget and the context the widget is
 * shown in; the list starts empty.
 */
using CalreVik.Contracts.Constants.Widgets;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Models.Widgets.LastFavoritesUpdates
{
	public class WidgetLastFavoritesUpdatesViewModel
	{
		public WidgetLastFavoritesUpdatesViewModel()
		{
			LastFavoritesUpdates = new List<FavoriteMetadataForWidgetViewModel>();
		}

		public List<FavoriteMetadataForWidgetViewModel> LastFavoritesUpdates { get; set; }
		public LastFavoritesUpdatesContextEnum Context { get; set; }

	}
}

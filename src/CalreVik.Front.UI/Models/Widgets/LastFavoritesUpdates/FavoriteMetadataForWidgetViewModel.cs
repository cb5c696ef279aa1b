/*
 * Widget entry for a favorite metadata instance: it takes the label and domain from the shared
 * base loader, then keeps the time of the latest favorite event, converted to the user's time
 * zone, and formats it for light display.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Favorite;
using CalreVik.Framework.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.UI.Models.Widgets.LastFavoritesUpdates
{
	public class FavoriteMetadataForWidgetViewModel : Abstractions.MetadataForWidgetViewModel
	{
		public DateTime? ActionTime { get; set; }
		public string FormattedActionTime
		{
			get
			{
				return DateTimeTools.FormatToLightDisplay(ActionTime);
			}
		}
		public void InnerLoad(MetadataInstance metadataInstance,
			IFieldValueEvaluator fieldValueEvaluator, List<FavoriteEventTime> events)
		{
			base.InnerLoad(metadataInstance, fieldValueEvaluator);
			FavoriteEventTime? lastEvent = events.OrderByDescending(e => e.EventTime)?.FirstOrDefault();

			ActionTime = DataTypeConversionManager.ConvertToTimeZoneUser(lastEvent.EventTime);

		}
	}
}

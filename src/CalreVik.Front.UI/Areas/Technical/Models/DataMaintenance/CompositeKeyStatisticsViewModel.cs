/*
 * Carries the composite-key statistics page: optional message lists for the statistics and the
 * execution output, plus a localized flag that forces a full recompute. The parameterless
 * constructor allows building it without an HTTP context accessor.
 */
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.UI.Models.Shared.Messages;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.Technical.Models.DataMaintenance;

public class CompositeKeyStatisticsViewModel : CalreVikViewModelBase
{
	public ExecutionMessagesListModel? Statistics { get; set; }

	public ExecutionMessagesListModel? ExecutionMessages { get; set; }
	
	[LocalizedDisplayName("UITechnicalDataMaintenance", "forceCalculation")]
	public bool ForceRecomputeAll { get; set; }

	public CompositeKeyStatisticsViewModel(IHttpContextAccessor httpContextAccessor)
		: base(httpContextAccessor)
	{ }

	public CompositeKeyStatisticsViewModel()
	{ }
}

/*
 * Two panel view models: anchor navigation, which lists section names with an optional active
 * position, and a panel bar with its help entries.
 */
namespace CalreVik.Front.UI.Models.Shared
{
    using System.Collections.Generic;

	public class AnchorsNavigationViewModel
	{
		public int? ActivePosition { get; set; }
		public IEnumerable<string> Sections { get; }
		/// <summary>
		/// Because of params, callers can list the section names directly. With no arguments,
		/// Sections is an empty array.
		/// </summary>
		public AnchorsNavigationViewModel(params string[] sections)
		{
			Sections = sections;
		}
	}

	public class PanelBarViewModel
	{
		public PanelBarViewModel()
		{
			HelpViewModels = new List<HelpViewModel>();
		}
		public bool HasHelpComplement { get; set; }
		public List<HelpViewModel> HelpViewModels { get; set; }
		public long HelpId { get; set; }
		public bool UserCanEditComplement { get; set; }
	}
}

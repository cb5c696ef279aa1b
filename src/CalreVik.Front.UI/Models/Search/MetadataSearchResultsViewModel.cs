/*
 * Holds what the metadata search results view shows: the result blocks, the search text, the
 * active menu path, the chosen grouping, and the tree and list options for the filter panels.
 */
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Services.Abstractions.Search;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.UI.Areas.Common.Models.Metadata;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;
using CalreVik.Framework.Sessions;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Models.Search
{
	public class MetadataSearchResultsViewModel
	{

		public MetadataSearchResultsViewModel()
		{
			// Starts with an empty block list, so a view can enumerate it before any results are
			// added.
			MetadataBlocks = new List<MetadataBlockViewModel>();
		}

		public List<MetadataBlockViewModel> MetadataBlocks { get; set; }
		public string ActiveMenuPath { get; set; }
		public string MetadataSearchText { get; set; }
		public int GroupByFilterEnumId { get; set; }


		public IEnumerable<TreeViewItemModel> FieldsByMetadataTypesFilter { get; set; }
		public IEnumerable<TreeViewItemModel> DomainRolesFilter { get; set; }
		public IEnumerable<TreeViewItemModel> StatesByWorkflowFilter { get; set; }
		public IEnumerable<SelectListItem> GroupByFilterOptions { get; set; }
	}
}

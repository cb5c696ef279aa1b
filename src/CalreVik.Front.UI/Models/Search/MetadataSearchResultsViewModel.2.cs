#region Using directives

using Kendo.Mvc.UI;
using Microsoft.AspNetCore.Mvc.Rendering;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

#endregion

namespace CalreVik.Front.UI.Models.Search
{
    /// <summary>
    /// Metadatas search view model
    /// </summary>
    public class MetadataSearchResultsViewModel
    {
        /// <summary>
        /// Instantiates a new instance of MetadataSearchResultsViewModel
        /// </summary>
        public MetadataSearchResultsViewModel() 
        {            
            // Blocks start as an empty list. The tree filters and group-by options are not
            // initialised and stay null until a caller sets them.
            MetadataBlocks = new List<Areas.Common.Models.Metadata.MetadataBlockViewModel>();
        }       

        /// <summary>
        /// Main metadata interface elements
        /// </summary>
        public List<Areas.Common.Models.Metadata.MetadataBlockViewModel> MetadataBlocks { get; set; }

        /// <summary>
        /// Active menu path
        /// </summary>
        public string ActiveMenuPath { get; set; }        

        /// <summary>
        /// Search textual content
        /// </summary>
        public string MetadataSearchText { get; set; }

        /// <summary>
        /// Group by filter option id
        /// </summary>
        public int GroupByFilterEnumId { get; set; }

        /// <summary>
        /// Available fields by metadata types
        /// </summary>
        public IEnumerable<TreeViewItemModel> FieldsByMetadataTypesFilter { get; set; }

        /// <summary>
        /// Available domain roles
        /// </summary>
        public IEnumerable<TreeViewItemModel> DomainRolesFilter { get; set; }

        /// <summary>
        /// Available state by workflow
        /// </summary>
        public IEnumerable<TreeViewItemModel> StatesByWorkflowFilter { get; set; }

        /// <summary>
        /// Available group by filter options
        /// </summary>
        public IEnumerable<SelectListItem> GroupByFilterOptions { get; set; }
    }

    /// <summary>
    /// Result view model for a found field
    /// </summary>
    public class SearchedFieldValueViewModel
    {
        /// <summary>
        /// Field label
        /// </summary>
        public string FieldLabel { get; set; }

        /// <summary>
        /// Field value
        /// </summary>
        public string FieldValue { get; set; }

        /// <summary>
        /// True if the data are part of main label, false otherwise
        /// </summary>
        public bool IsPartOfMainLabel { get; set; }

        /// <summary>
        /// True if the value exactly matched the search, false otherwise
        /// </summary>
        public bool IsExactMatch { get; set; }
    }
}

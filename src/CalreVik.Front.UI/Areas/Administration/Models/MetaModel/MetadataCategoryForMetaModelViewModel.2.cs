/*
 * Turns one metadata category and a list of its metadata types into a checklist model for the meta
 * model page. LoadFromMetadataCategory copies the category's id and label, then wraps each given
 * type in a MetadataTypeForMetaModelViewModel that takes its colour from the type or from
 * mainColor. Each wrapped type is checked when its id is in the selected list and disabled when it
 * matches the active type id.
 */
using CalreVik.BLL.Services.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.Graph.Model.Common;

namespace CalreVik.Front.UI.Areas.Administration.Models.MetaModel
{
    /// <summary>
    /// View model for a metadata category.
    /// Used for meta model building.
    /// </summary>
    public class MetadataCategoryForMetaModelViewModel
    {
        private readonly IMetadataTypeService _metadataTypeService;
        public long MetadataCategoryId;
        public string Name;
        public List<MetadataTypeForMetaModelViewModel> MetadataTypes;
        /// <summary>
        /// The category is ticked by default. Loading does not change this, whichever of its types
        /// end up selected.
        /// </summary>
        public bool Checked { get; set; } = true;

        /// <summary>
        /// Default constructor with dependencies.
        /// </summary>
        /// <param name="metadataTypeService"></param>
        public MetadataCategoryForMetaModelViewModel(IMetadataTypeService metadataTypeService)
        {
            _metadataTypeService = metadataTypeService;
            // Load only ever adds to this list, so loading the same instance twice shows every
            // type twice.
            MetadataTypes = new List<MetadataTypeForMetaModelViewModel>();
        }

        /// <summary>
        /// Loads the view model from a metadata category.
        /// </summary>
        /// <param name="metadataCategory"></param>
        /// <param name="metadataTypes"></param>
        /// <param name="metadataTypeSelected"></param>
        /// <param name="activeMetadataTypeId"></param>
        /// <param name="mainColor"></param>
        public void LoadFromMetadataCategory(MetadataCategory metadataCategory, List<MetadataType> metadataTypes,
            List<long> metadataTypeSelected, long? activeMetadataTypeId = null, string mainColor = null)
        {
            MetadataCategoryId = metadataCategory.Id.GetValueOrThrow();
            Name = metadataCategory.GetLabel();

            foreach (var metadataType in metadataTypes)
            {
                var mTypeViewModel = new MetadataTypeForMetaModelViewModel();
                mTypeViewModel.Load(metadataType, mainColor);

                // Type view models start unchecked (bool default), so only ids found in
                // metadataTypeSelected end up ticked. An empty selection list leaves all of them
                // unticked.
                if (metadataTypeSelected.Contains(mTypeViewModel.Id))
                {
                    mTypeViewModel.Checked = true;
                }

                // With no active id, no type is disabled. With an active id of 5, only the type
                // with id 5 is disabled, and it can still be checked as well.
                if (activeMetadataTypeId.HasValue && mTypeViewModel.Id == activeMetadataTypeId)
                {
                    mTypeViewModel.Disabled = true;
                }

                MetadataTypes.Add(mTypeViewModel);
            }
        }
    }
}

/*
 * Turns one metadata category and its types into rows of the meta-model selector.
 * MetadataTypeForMetaModelViewModel.Load builds each type row, and the caller's selection then
 * marks it. Category-level Checked starts true and is left for the caller to clear.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Framework.Extensions;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Administration.Models.MetaModel;

public class MetadataCategoryForMetaModelViewModel
{
    private readonly IMetadataTypeService _metadataTypeService;

    public MetadataCategoryForMetaModelViewModel(IMetadataTypeService metadataTypeService)
    {
        _metadataTypeService = metadataTypeService;

        MetadataTypes = new List<MetadataTypeForMetaModelViewModel>();
    }

    #region Properties Exposed
    public long MetadataCategoryId;
    public string Name;
    public bool Checked { get; set; } = true;
    #endregion

    /// <summary>
    /// One row per type passed to LoadFromMetadataCategory, in the order given.
    /// </summary>
    public List<MetadataTypeForMetaModelViewModel> MetadataTypes;

    public void LoadFromMetadataCategory(MetadataCategory metadataCategory, List<MetadataType> metadataTypes, List<long> metadataTypeSelected, long? activeMetadataTypeId = null, string mainColor = null)
    {
        MetadataCategoryId = metadataCategory.Id.GetValueOrThrow();
        Name = metadataCategory.GetLabel();

        foreach (var metaDataType in metadataTypes)
        {
            var metadataCategoryForModelViewModel = new MetadataTypeForMetaModelViewModel();
            metadataCategoryForModelViewModel.Load(metaDataType, mainColor);
           
            // Type rows start unchecked, so only ids listed in metadataTypeSelected become
            // checked.
            if (metadataTypeSelected.Contains(metadataCategoryForModelViewModel.Id))
            {
                metadataCategoryForModelViewModel.Checked = true;
            }

            // The active type is disabled, but it is still checked or unchecked by the selection;
            // for example, active 5 with selection [5] gives a row that is both checked and
            // disabled.
            if (activeMetadataTypeId.HasValue && metadataCategoryForModelViewModel.Id == activeMetadataTypeId)
            {
                metadataCategoryForModelViewModel.Disabled = true;
            }

            MetadataTypes.Add(metadataCategoryForModelViewModel);
        }
    }
}

/*
 * Chooses the picture shown for a metadata instance. A technology icon read from the instance's
 * field values wins; otherwise the picture of the instance's metadata type comes from the injected
 * type picture service. It also fills a picture view model with the type picture, a type label
 * cached in a dictionary the caller passes in, and a colour looked up from the instance's state
 * id.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.BLL.Pictures.MetadataPicture;

public class MetadataInstancePictureService : IMetadataInstancePictureService
{
    private readonly IMetadataTypePictureService _metadataTypePictureService;

    public MetadataInstancePictureService(IMetadataTypePictureService metadataTypePictureService)
    {
        _metadataTypePictureService = metadataTypePictureService;
    }
    
    public string GetPictureForImpactAnalysis(MetadataType metadataType, MetadataInstance metadataInstance, out bool isTechnologyPicture)
    {
        string pictureUrl = metadataInstance.FieldValues.GetToolTechnologyIcon(out _);
        // Only a non-blank URL counts as a technology icon, so an empty or whitespace-only value
        // falls back to the type picture.
        isTechnologyPicture = !string.IsNullOrWhiteSpace(pictureUrl);
        
        return isTechnologyPicture ? pictureUrl : _metadataTypePictureService.GetPictureFor(metadataType);
    }

    public void LoadMetadataTypePictureForMetadataInstance<T>(ref T item, ref Dictionary<long, string> metadataTypeLabels, Dictionary<long?, string> statesColor, MetadataInstance metadataInstance) where T : IMetadataTypePictureViewModel
    {
        item.MetadataTypePicture = _metadataTypePictureService.GetPictureFor(metadataInstance.MetadataType);
        
        // The caller's dictionary works as a cache shared across calls, so each type's label is
        // computed once per type id; MetadataTypeId.Value throws when the id is null.
        if (!metadataTypeLabels.ContainsKey(metadataInstance.MetadataTypeId.Value))
        {
            metadataTypeLabels.Add(metadataInstance.MetadataTypeId.Value, metadataInstance.MetadataType.GetLabel());
        }

        item.MetadataTypeLabel                = metadataTypeLabels[metadataInstance.MetadataTypeId.Value];
        // StateColor is left as it was when the instance has no state or no colour is mapped for
        // its state.
        if (metadataInstance.StateId.HasValue && statesColor.TryGetValue(metadataInstance.StateId, out string stateColor))
        {
            item.StateColor = stateColor;
        }
    }
}

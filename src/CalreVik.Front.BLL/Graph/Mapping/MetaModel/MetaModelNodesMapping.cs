/*
 * Builds the meta-model graph node for one metadata type. The node gets the type's "M" id and
 * label, its own colour or a grey default, and its icon from the picture service, drawn as a
 * fixed-size square.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.BLL.Graph.Model.Common;
using CalreVik.Front.BLL.Pictures.MetadataPicture;

namespace CalreVik.Front.BLL.Graph.Mapping.MetaModel;

public class MetaModelNodesMapping : IMetaModelNodesMapping
{
    private readonly IMetadataTypePictureService _metadataTypePictureService;

    public MetaModelNodesMapping(IMetadataTypePictureService metadataTypePictureService)
    {
        _metadataTypePictureService = metadataTypePictureService;
    }

    public GraphNodeModel GetMetadataTypeNode(MetadataType metadataType)
    {
        var model = new GraphNodeModel
                    {
                        Id   = "M" + metadataType.Id,
                        Label = metadataType.GetLabel()
                    };

        // Both null and empty colours fall back to grey "#888888".
        if (!string.IsNullOrEmpty(metadataType.Color))
        {
            model.Color = metadataType.Color;
        }
        else
        {
            model.Color = "#888888";
        }

        model.Type        = "MetadataType";
        model.Icon        = _metadataTypePictureService.GetPictureFor(metadataType, true);
        model.Stroke      = 0;
        model.DataQuality = null;
        model.Warning     = null;
        // The shape is an SVG path for a square spanning -0.9 to 0.9 on both axes; Size 2000 is
        // the same value the security nodes use.
        model.Shape       = "M-0.9,-0.9H0.9V0.9H-0.9Z";
        model.Size        = 2000;

        return model;
    }
}

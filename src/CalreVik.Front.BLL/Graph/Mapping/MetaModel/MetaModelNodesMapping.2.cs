/*
 * Builds the graph node for one metadata type in the meta-model view. Its id is "M" plus the type
 * id, so links built with the same prefix attach to it.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.BLL.Graph.Mapping.MetaModel;
using CalreVik.Front.BLL.Graph.Model.Common;
using CalreVik.Front.BLL.Pictures.MetadataPicture;


namespace CalreVik.Front.BLL.Graph.Mapping.MetaModel
{
    public class MetaModelNodesMapping : IMetaModelNodesMapping
    {
        private readonly IMetadataTypePictureService _metadataTypePictureService;

        public MetaModelNodesMapping(IMetadataTypePictureService metadataTypePictureService)
        {
            _metadataTypePictureService = metadataTypePictureService;
        }

        public GraphNodeModel GetMetadataTypeNode(MetadataType metadataType)
        {
            // "#888888" is used only when the type's colour is null or empty. The icon comes from
            // the picture service, stroke, shape and size are fixed, and the quality, warning and
            // user-count fields stay null.
            GraphNodeModel model = new()
            {
                Id = "M" + metadataType.Id.ToString(),
                Label = metadataType.GetLabel(),
                Color = !string.IsNullOrEmpty(metadataType.Color) ? metadataType.Color : "#888888",
                Type = "MetadataType",
                Icon = _metadataTypePictureService.GetPictureFor(metadataType),
                Stroke = 0,
                DataQuality = null,
                Warning = null,
                Shape = "M-0.9,-0.9H0.9V0.9H-0.9Z",
                Size = 2000,
                NumberOfActiveUser = null
            };


            return model;
        }
    }
}

using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.BLL.Pictures.MetadataPicture;

/// <summary>
/// Picture paths for metadata instances. item is passed by ref, so a value-type view model is
/// updated as well. The label dictionary is also passed by ref and carried across calls.
/// </summary>
public interface IMetadataInstancePictureService
{
    /// <summary>
    /// Returns the metadata picture for retadta instance
    /// </summary>
    /// <param name="metadataType"></param>
    /// <param name="metadataInstance"></param>
    /// <param name="isTechnologyPicture"></param>
    /// <returns></returns>
    string GetPictureForImpactAnalysis(MetadataType metadataType, MetadataInstance metadataInstance, out bool isTechnologyPicture);

    /// <summary>
    /// Loads metadata type picture for metadata instance
    /// </summary>
    /// <param name="item"></param>
    /// <param name="metadataTypeLabels"></param>
    /// <param name="statesColor"></param>
    /// <param name="metadataInstance"></param>
    void LoadMetadataTypePictureForMetadataInstance<T>(ref T item, ref Dictionary<long, string> metadataTypeLabels, Dictionary<long?, string> statesColor, MetadataInstance metadataInstance) where T : IMetadataTypePictureViewModel;
}

/*
 * String keys naming three Kendo picture grid templates, for metadata types, users and task
 * states.
 */
namespace CalreVik.Front.BLL.MVC.Consts;

public static class KendoTemplateKeys
{
    public const string MetadataTypePictureGridTemplate = "metadata-type-picture-grid-template";
    public const string UserPictureGridTemplate = "user-picture-grid-template";
    public const string TaskStatePictureGridTemplate = "task-state-picture-grid-template";
}

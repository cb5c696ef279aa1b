/*
 * A plain data holder for one value list choice: its identifiers, names, description, optional
 * order, default flag, optional picture reference and creating user.
 */
namespace CalreVik.BLL.Services.ValueLists.Choices;

public class ListChoice
{
    #region Properties

    public long? Id { get; set; }

    public string InternalName { get; set; }

    public string Name { get; set; }

    public string Description { get; set; }

    public int? DisplayOrder { get; set; }

    public bool IsDefault { get; set; }

    public string? PictureKey { get; set; }

    public string? PicturePath { get; set; }

    public long CreateUserId { get; set; }

    #endregion
}

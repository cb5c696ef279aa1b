namespace CalreVik.Framework.UIComponentModel;

/// <summary>
///     Used to create a select list items for the field import csv select2
/// </summary>
public class FieldImportCsvSelectListItem
{
    /// <summary>
    /// Builds an item for an association-capable field; IconPath and TypeColor stay null with this
    /// constructor.
    /// </summary>
    public FieldImportCsvSelectListItem(string name, string id, bool mandatory, bool isAssociationField)
    {
        FieldId = id;
        FieldLabel = name;
        IsMandatory = mandatory;
        IsAssociationField = isAssociationField;
    }

    /// <summary>
    /// Builds an item that carries an icon and type colour; IsAssociationField is always false with
    /// this constructor, so association fields must use the other one.
    /// </summary>
    public FieldImportCsvSelectListItem(string name, string id, bool mandatory, string iconpath, string typeColor)
    {
        FieldId = id;
        FieldLabel = name;
        IsMandatory = mandatory;
        IconPath = iconpath;
        TypeColor = typeColor;
        IsAssociationField = false;
    }

    /// <summary>
    ///     Field Id
    /// </summary>
    public string FieldId { get; set; }

    /// <summary>
    ///     Field Label
    /// </summary>
    public string FieldLabel { get; set; }

    /// <summary>
    ///     Icon Path
    /// </summary>
    public string IconPath { get; set; }

    /// <summary>
    ///     Type Color
    /// </summary>
    public string TypeColor { get; set; }

    /// <summary>
    ///     If field must be defined mandatory or not
    /// </summary>
    public bool IsMandatory { set; get; }

    /// <summary>
    ///     If field must be defined as an association field
    /// </summary>
    public bool IsAssociationField { set; get; }
}

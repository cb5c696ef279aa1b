/*
 * Holds the id, label, optional icon and colour, and the mandatory and association flags of one
 * selectable field. The first constructor sets the association flag and leaves icon and colour
 * null. The second sets icon and colour and always clears the association flag. Both constructors
 * take the label before the id.
 */
namespace CalreVik.Framework.UIComponentModel
{
  /// <summary>
  /// La traduction du UIModel en output "technique"
  /// </summary>
  public class FieldImportCsvSelectListItem
  {
    public string FieldId { get; set; }
    public string FieldLabel { get; set; }
    public string IconPath { get; set; }
    public string TypeColor { get; set; }
    public bool IsMandatory { get; set; }
    public bool IsAssociationField { get; set; }

    public FieldImportCsvSelectListItem(string name, string id, bool mandatory, bool isAssociationField)
    {
      this.FieldId = id;
      this.FieldLabel = name;
      this.IsMandatory = mandatory;
      this.IsAssociationField = isAssociationField;
    }

    public FieldImportCsvSelectListItem(string name, string id, bool mandatory, string iconpath, string typeColor)
    {
      FieldId = id;
      FieldLabel = name;
      IsMandatory = mandatory;
      IconPath = iconpath;
      TypeColor = typeColor;
      IsAssociationField = false;
    }
  }
}

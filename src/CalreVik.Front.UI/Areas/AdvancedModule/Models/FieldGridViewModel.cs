using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.UI.Areas.AdvancedModule.Models;

/// <summary>
/// Class that represents the needed info for describing a field in a Grid.
/// </summary>
public class FieldGridViewModel
{
    /// <summary>
    /// Initializes a new instance of the <see cref="CalreVik.Front.UI.Areas.AdvancedModule.Models.FieldGridViewModel"/> class.
    /// </summary>
    public FieldGridViewModel()
    {
    }

    /// <summary>
    /// Gets the id of the field.
    /// </summary>
    /// <value>The id of the field.</value>
    public long? Id { get; set; }

    /// <summary>
    /// Gets the internal name of the field.
    /// </summary>
    /// <value>The internal name of the field.</value>
    public string InternalName { get; set; }

    /// <summary>
    /// Gets the language label in the active user language of the field.
    /// </summary>
    /// <value>The language label in the active user language of the field.</value>
    public string LabelName { get; set; }

    /// <summary>
    /// Gets a value indicating whether this <see cref="CalreVik.Front.UI.Areas.AdvancedModule.Models.FieldGridViewModel"/>
    /// should be displayed in list.
    /// </summary>
    /// <value><c>true</c> if display in list; otherwise, <c>false</c>.</value>
    public bool DisplayInList { get; set; }

    /// <summary>
    /// Gets a value indicating whether this <see cref="CalreVik.Front.UI.Areas.AdvancedModule.Models.FieldGridViewModel"/>
    /// should be displayed in association.
    /// </summary>
    /// <value><c>true</c> if display in association; otherwise, <c>false</c>.</value>
    public bool DisplayInAssociation { get; set; }

    /// <summary>
    /// Gets a value indicating whether this field is the main label.
    /// </summary>
    /// <value><c>true</c> if [is main label]; otherwise, <c>false</c>.</value>
    public bool IsMainLabel { get; set; }

    /// <summary>
    /// Gets the data type of the field.
    /// </summary>
    /// <value>The data type of the field.</value>
    public string DataType { get; set; }

    /// <summary>
    /// Gets a value indicating whether this field
    /// is traductable.
    /// </summary>
    /// <value><c>true</c> if translatable; otherwise, <c>false</c>.</value>
    public bool Translatable { get; set; }

    /// <summary>
    /// Gets the value list given to that field.
    /// It can be null if there is none.
    /// </summary>
    /// <value>The value list.</value>
    public string AllPossibleValueListChoices { get; set; }

    /// <summary>
    /// Gets the field from association.
    /// </summary>
    /// <value>True if the field is from the association</value>
    public bool FieldFromAssociation { get; set; }

    /// <summary>
    /// Loads data from a given field.
    /// </summary>
    /// <param name="field">The metadata field.</param>
    public void Load(Field field)
    {
        // Reading Value on an empty nullable throws InvalidOperationException, so the field must
        // already have an id.
        Id = field.Id.Value;
        InternalName = field.InternalName;
        LabelName = field.GetLabel();
        Translatable = field.IsTranslated;
        // A field with no metadata type id is treated as coming from an association. The flag is
        // only ever set to true here and never reset, so reusing an instance for another field
        // keeps an earlier true.
        if (field.MetadataTypeId == null)
        {
            FieldFromAssociation = true;
        }

        DisplayInAssociation = field.DisplayInAssociation;
        DisplayInList = field.DisplayInList;
        IsMainLabel = field.IsMainLabel;
        // DataType must not be null. FieldValueGridViewModel compares this same internal name with
        // "LongInteger", "Decimal" and "FileAttachment".
        DataType = field.DataType.InternalName;
    }
}

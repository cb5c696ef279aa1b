/*
 * Describes one field as a grid column. Load copies the id, names, display flags and data type
 * name from a Field, and marks fields that have no metadata type as coming from an association.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.UI.Areas.AdvancedModule.Models
{
    public class FieldGridViewModel
    {
        public FieldGridViewModel()
        {
            AllPossibleValueListChoices = new List<string>();
        }

        public long? Id { get; set; }

        public string InternalName { get; set; }

        public string LabelName { get; set; }

        public bool DisplayInList { get; set; }

        public bool DisplayInAssociation { get; set; }

        public bool IsMainLabel { get; set; }

        public string DataType { get; set; }

        public List<string> AllPossibleValueListChoices { get; set; }

        public bool FieldFromAssociation { get; set; }

        public void Load(Field field)
        {
            // Id!.Value throws InvalidOperationException when the field has no id, so only fields
            // that have an id can be loaded.
            Id = field.Id!.Value;
            InternalName = field.InternalName;
            LabelName = field.GetLabel(null);
            // FieldFromAssociation is only ever set to true here and never reset, so loading a
            // second field into the same instance keeps a true from an earlier one.
            if (field.MetadataTypeId == null)
            {
                FieldFromAssociation = true;
            }
            
            DisplayInAssociation = field.DisplayInAssociation;
            DisplayInList = field.DisplayInList;
            IsMainLabel = field.IsMainLabel;
            DataType = field.DataType.InternalName;
        }
    }
}

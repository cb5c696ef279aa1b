/*
 * Field row for a field category view. Load sets the id and translated label, and AddConstraint
 * appends constraint texts to a list that the constructor creates empty.
 */
using CalreVik.BLL.Core.Entities.Meta;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Administration.Models.FieldCategories
{
    public class FieldSimpleViewModel
    {
        public long FieldId { get; set; }

        public string? FieldLabel { get; set; }

        public List<string?> Constraints { get; set; }

        public FieldSimpleViewModel()
        {
            Constraints = new List<string?>();
        }
        public void AddConstraint(string? constraint)
        {
            Constraints.Add(constraint);
        }

        public void Load(Field field, MetadataType metadataType)
        {
            // Value throws when the field has no id.
            FieldId = field.Id.Value;
            FieldLabel = field.GetLabel();
        }
    }
}

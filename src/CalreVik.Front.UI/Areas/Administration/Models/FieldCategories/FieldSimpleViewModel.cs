/*
 * Lists one field by Id and label with a list of constraint texts. The constructor starts that
 * list empty, and AddConstraint appends to it, keeping any duplicates.
 */
using CalreVik.BLL.Core.Entities.Meta;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Administration.Models.FieldCategories
{
	public class FieldSimpleViewModel
    {
        public FieldSimpleViewModel()
        {
            Constraints = new List<string>();
        }

        public long FieldId { get; set; }

        public string FieldLabel { get; set; }

        public List<string> Constraints { get; set; }

        public void AddConstraint(string constraint)
        {
            Constraints.Add(constraint);
        }

        public void Load(Field field, MetadataType metadataType)
        {
            // Throws InvalidOperationException when the field has no Id.
            FieldId = field.Id!.Value;
            FieldLabel = field.GetLabel();
        }
    }
}

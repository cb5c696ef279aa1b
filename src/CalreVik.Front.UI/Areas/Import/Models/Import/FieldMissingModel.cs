/*
 * Pairs a field with optional complement text to build a display label. For example, a label of
 * "Name" with the complement "row 3" gives "Name (row 3)".
 */
using CalreVik.Front.UI.Areas.Administration.Models.Language;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.UI.Areas.Import.Models.Import
{
    public class FieldMissingModel
    {
        public Field Field { get; set; }

        public string Complement { get; set; }

        public string GetLabel()
        {
            var fieldLabel = Field.GetLabel(null);
            // A null or empty complement returns the field label alone. Field must be set, or the
            // GetLabel call above throws.
            if (!string.IsNullOrEmpty(Complement))
            {
                return fieldLabel + " (" + Complement + ")";
            }

            return fieldLabel;
        }
    }
}

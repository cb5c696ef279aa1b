/*
 * Ties one field to the column index it is read from and, for language-specific values, to a
 * language id.
 */
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Services.ImportExportCommon.Mapping.GenericMapping
{
    public class FieldColumnMappingRule
    {
        public Field Field { get; set; }

        public int ColumnIndex { get; set; }

        public long LanguageId { get; set; }

        /// <summary>
        /// This overload leaves LanguageId at 0; the three-argument overload below sets it.
        /// </summary>
        public FieldColumnMappingRule(Field field, int columnIndex)
        {
            Field = field;
            ColumnIndex = columnIndex;
        }

        public FieldColumnMappingRule(Field field, int columnIndex, long languageId)
        {
            Field = field;
            ColumnIndex = columnIndex;
            LanguageId = languageId;
        }
    }
}

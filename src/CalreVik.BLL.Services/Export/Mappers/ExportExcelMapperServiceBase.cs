/*
 * Holds the shared column and cell logic for the Excel export mappers. GenerateColumnForFields
 * lays out one column per field, then an optional workflow column and four optional tracking
 * columns, all stamped with the same index column and header prefix. MapExcelSheetCell later fills
 * a row cell for a column, dispatching on the column's group id to either a field value lookup or
 * a tracking property. A column is identified by its group id together with its column id, because
 * column ids repeat across groups.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Export.Entities;
using CalreVik.Framework.FileSystem.Excel.Type;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.Export.Mappers
{
    public class ExportExcelMapperServiceBase
    {
        /// <summary>
        /// Group ids separate the three kinds of column, and cell mapping dispatches on them rather
        /// than on ColumnId.
        /// </summary>
        private const long FieldsColumnGroupId = 0;
        private const long WorkflowColumnGroupId = 1;
        private const long TrackingColumnGroupId = 2;

        /// <summary>
        /// Column ids are only unique inside a group: the workflow id and the creation user id are
        /// both 1, and field columns use field ids that may also equal 1 to 4.
        /// </summary>
        private const long WorkflowColumnId = 1;
        private const long CreationUserColumnId = 1;
        private const long CreationDateColumnId = 2;
        private const long UpdateUserColumnId = 3;
        private const long UpdateDateColumnId = 4;

        private readonly IFieldCategoryService _fieldCategoryService;
        /// <summary>
        /// Protected so that derived mappers can fetch labels, as the association mapper does for
        /// its header prefix.
        /// </summary>
        protected readonly IUITranslationProvider _uiTranslationProvider;

        public ExportExcelMapperServiceBase(
            IFieldCategoryService fieldCategoryService,
            IUITranslationProvider uITranslationProvider)
        {
            _fieldCategoryService = fieldCategoryService;
            _uiTranslationProvider = uITranslationProvider;
        }

        protected List<ExcelSheetColumn> GenerateColumnForFields(
            List<Field> allFieldsToExport,
            bool exportWorkflow,
            bool exportTrackingFields,
            ILanguage language,
            ref ExcelSheetColumn columnWorkflow,
            long? indexColumn = null,
            string prefixHeaderLabel = null)
        {
            // A thin entry point for derived mappers; all the column layout happens in
            // GenerateColumnHeaders.
            var columnHeaders = this.GenerateColumnHeaders(allFieldsToExport, exportWorkflow, exportTrackingFields, language, ref columnWorkflow, indexColumn, prefixHeaderLabel);

            return columnHeaders;
        }

        private List<ExcelSheetColumn> GenerateColumnHeaders(
            List<Field> fieldsOrdered,
            bool exportWorkflow,
            bool exportTrackingFields,
            ILanguage language,
            ref ExcelSheetColumn columnWorkflow,
            long? indexColumn,
            string prefixHeaderLabel)
        {
            // Field columns keep the order of the given list and use the field id as column id; a
            // null or empty prefix leaves the plain field label, while prefix Site->Owner and
            // label Name give Site->Owner->Name.
            var excelSheetColumns = fieldsOrdered.Select(f => new ExcelSheetColumn
            {
                ColumnId = f.Id.Value,
                HeaderLabel = string.IsNullOrEmpty(prefixHeaderLabel) ? f.GetLabel(language) : $"{prefixHeaderLabel}->{f.GetLabel(language)}",
                ColumnGroupId = FieldsColumnGroupId,
                IndexColumn = indexColumn
            }).ToList();

            // columnWorkflow is assigned only on this path; when workflow is not exported, the
            // caller's variable keeps whatever it held before.
            if (exportWorkflow)
            {
                var labelByLanguage = _uiTranslationProvider.GetLabel("Generic.Labels", "workflowState", language);

                columnWorkflow = new ExcelSheetColumn
                {
                    ColumnId = WorkflowColumnId,
                    HeaderLabel = string.IsNullOrEmpty(prefixHeaderLabel) ? labelByLanguage : $"{prefixHeaderLabel}->{labelByLanguage}",
                    ColumnGroupId = WorkflowColumnGroupId,
                    IndexColumn = indexColumn
                };

                excelSheetColumns.Add(columnWorkflow);
            }

            // The four tracking columns are always added together and in this order: creation
            // user, creation date, update user, update date.
            if (exportTrackingFields)
            {
                var creationUserLabel = _uiTranslationProvider.GetLabel("Generic.Labels", "creationUserLabel", language);
                var creationDateLabel = _uiTranslationProvider.GetLabel("Generic.Labels", "creationDateLabel", language);
                var updateUserLabel = _uiTranslationProvider.GetLabel("Generic.Labels", "updateUserLabel", language);
                var updateDateLabel = _uiTranslationProvider.GetLabel("Generic.Labels", "updateDateLabel", language);

                excelSheetColumns.Add(new ExcelSheetColumn
                {
                    ColumnId = CreationUserColumnId,
                    HeaderLabel = string.IsNullOrEmpty(prefixHeaderLabel) ? creationUserLabel : $"{prefixHeaderLabel}->{creationUserLabel}",
                    ColumnGroupId = TrackingColumnGroupId,
                    IndexColumn = indexColumn
                });
                excelSheetColumns.Add(new ExcelSheetColumn
                {
                    ColumnId = CreationDateColumnId,
                    HeaderLabel = string.IsNullOrEmpty(prefixHeaderLabel) ? creationDateLabel : $"{prefixHeaderLabel}->{creationDateLabel}",
                    ColumnGroupId = TrackingColumnGroupId,
                    IndexColumn = indexColumn
                });
                excelSheetColumns.Add(new ExcelSheetColumn
                {
                    ColumnId = UpdateUserColumnId,
                    HeaderLabel = string.IsNullOrEmpty(prefixHeaderLabel) ? updateUserLabel : $"{prefixHeaderLabel}->{updateUserLabel}",
                    ColumnGroupId = TrackingColumnGroupId,
                    IndexColumn = indexColumn
                });
                excelSheetColumns.Add(new ExcelSheetColumn
                {
                    ColumnId = UpdateDateColumnId,
                    HeaderLabel = string.IsNullOrEmpty(prefixHeaderLabel) ? updateDateLabel : $"{prefixHeaderLabel}->{updateDateLabel}",
                    ColumnGroupId = TrackingColumnGroupId,
                    IndexColumn = indexColumn
                });
            }

            return excelSheetColumns;
        }

        /// <summary>
        /// Workflow group columns match neither branch, so their cells get no content here;
        /// tracking cells are filled only when the flag is set as well as the group matching.
        /// </summary>
        protected void MapExcelSheetCell(ElementExportBase export, ExcelSheetColumn column, bool exportTrackingFields, ref ExcelSheetRowCell excelSheetRowCell)
        {
            if (column.ColumnGroupId == FieldsColumnGroupId)
            {
                MapExcelSheetCellForField(export, column, ref excelSheetRowCell);
            }
            else if (exportTrackingFields && column.ColumnGroupId == TrackingColumnGroupId)
            {
                MapExcelSheetCellForTracking(export, column, ref excelSheetRowCell);
            }
        }

        private void MapExcelSheetCellForField(ElementExportBase export, ExcelSheetColumn column, ref ExcelSheetRowCell excelSheetRowCell)
        {
            // The first entry with the column's field id wins; if the export has none, Content is
            // left as it was.
            var field = export.FieldsAndFieldValues.FirstOrDefault(ffv => ffv.FieldId == column.ColumnId);
            if (field is not null)
            {
                // The cell is passed by ref, so this write lands in the caller's cell.
                excelSheetRowCell.Content = field.FieldValue;
            }
        }

        private void MapExcelSheetCellForTracking(ElementExportBase export, ExcelSheetColumn column, ref ExcelSheetRowCell excelSheetRowCell)
        {
            // Only the column id is checked because the caller has already matched the tracking
            // group; an id outside 1 to 4 leaves the cell untouched.
            if (column.ColumnId == CreationUserColumnId)
            {
                excelSheetRowCell.Content = export.CreationUserName;
            }
            else if (column.ColumnId == CreationDateColumnId)
            {
                // Dates are written as text through their default ToString formatting, not through
                // a fixed format string.
                excelSheetRowCell.Content = export.CreationTime.ToString();
            }
            else if (column.ColumnId == UpdateUserColumnId)
            {
                excelSheetRowCell.Content = export.UpdateUserName;
            }
            else if (column.ColumnId == UpdateDateColumnId)
            {
                excelSheetRowCell.Content = export.UpdateTime.ToString();
            }
        }
    }
}

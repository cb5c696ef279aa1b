/*
 * Builds an Excel workbook from metadata instances, with one sheet per metadata type. Each group
 * of instances loads its type and takes a sheet name that must not clash with names already used.
 * It then gets columns for the fields present and one row per instance. Field and tracking cells
 * are filled by the base class. The workflow state cell is appended separately after each row's
 * other cells.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Export.Entities;
using CalreVik.BLL.Services.Export.Mappers.Enums;
using CalreVik.Framework.FileSystem.Excel.Type;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.Export.Mappers;

public class ExportMetadataExcelMapperService : ExportExcelMapperServiceBase, IExportMetadataExcelMapperService
{
    private readonly IMetadataTypeService _metadataTypeService;
    private readonly IFieldService _fieldService;

    public ExportMetadataExcelMapperService(IMetadataTypeService metadataTypeService, IFieldService fieldService, IUITranslationProvider uITranslationProvider, IFieldCategoryService fieldCategoryService) : base(fieldCategoryService, uITranslationProvider)
    {
        _metadataTypeService = metadataTypeService;
        _fieldService = fieldService;
    }

    public ExcelBook MapToExcelBook(List<MetadataExport> metadataExports, bool exportWorkflow, bool exportTrackingFields, ILanguage language)
    {
        ExcelBook book = new ExcelBook();
        // Groups keep the order in which each MetadataTypeId first appears, so sheets follow the
        // input order.
        var groupByMetadataType = metadataExports.GroupBy(me => me.MetadataTypeId);
        // Shared across all sheets so LoadSheetName can see names already taken.
        HashSet<string> sheetNames = [];
        foreach (var metadataExportGroup in groupByMetadataType)
        {
            ExcelSheet sheet = MapToExcelSheet(metadataExportGroup, exportWorkflow, exportTrackingFields, language, ref sheetNames);
            book.Sheets.Add(sheet);
        }

        return book;
    }

    /// <summary>
    /// Reads the group's key as a metadata type id. Only fields of that type that occur in the
    /// group's exports become columns.
    /// </summary>
    private ExcelSheet MapToExcelSheet(IGrouping<long, MetadataExport> metadataExportGroup, bool exportWorkflow, bool exportTrackingFields, ILanguage? language, ref HashSet<string> sheetNames)
    {
        MetadataType metadataType = _metadataTypeService.GetById(metadataExportGroup.Key);

        string metadataTypeName = metadataType.GetLabel();

        ExcelSheet sheet = new ExcelSheet();
        sheet.LoadSheetName(metadataTypeName, language, _uiTranslationProvider, ref sheetNames);
        ExcelSheetColumn? stateColumn = null;
        List<MetadataExport> metadataExports = metadataExportGroup.ToList();

        // Field order follows DisplayOrder ascending, and each id is kept at its first position.
        // For example, (id 9, order 2) and (id 4, order 1) give [4, 9]. Ties keep input order.
        List<long> allFieldIdsToExport = metadataExports.SelectMany(me => me.FieldsAndFieldValues)
            .OrderBy(ffv => ffv.DisplayOrder).Select(ffv => ffv.FieldId).Distinct().ToList();

        List<Field> fields = _fieldService.GetAllForMetadataType(metadataType).Where(f => allFieldIdsToExport.Contains(f.Id.Value))
            .OrderBy(fv => allFieldIdsToExport.IndexOf(fv.Id.Value)).ToList();

        // GenerateColumnForFields receives stateColumn by reference and may set it to the workflow
        // column that rows use below.
        sheet.Columns = GenerateColumnForFields(fields, exportWorkflow, exportTrackingFields, language, ref stateColumn);

        foreach (MetadataExport metadataExport in metadataExports)
        {
            ExcelSheetRow row = MapToExcelSheetRow(metadataExport, sheet.Columns, exportTrackingFields);
            // The state cell is added only when workflow export is requested and a state column
            // exists. It is appended after all other cells of the row.
            if (exportWorkflow && stateColumn != null)
            {
                ExcelSheetRowCell cell = new ExcelSheetRowCell { ColumnKey = stateColumn.ColumnKey, Content = metadataExport.StateLabel, ColumnName = stateColumn.HeaderLabel };
                row.Cells.Add(cell);
            }

            sheet.Rows.Add(row);
        }



        return sheet;
    }

    /// <summary>
    /// Creates one cell per column except workflow columns, tagging the row with the metadata id.
    /// </summary>
    private ExcelSheetRow MapToExcelSheetRow(MetadataExport export, List<ExcelSheetColumn> columns, bool exportTrackingFields)
    {
        ExcelSheetRow row = new()
        {
            EntityId = export.MetadataId
        };
        foreach (ExcelSheetColumn column in columns)
        {
            // Workflow cells are skipped here because MapToExcelSheet appends the state cell
            // itself. Creating one here would duplicate it.
            if (column.ColumnGroupId is (int)ColumnGroupEnum.Workflow)
            {
                continue;//don't create cell of this types
            }

            ExcelSheetRowCell cell = new ExcelSheetRowCell() { ColumnKey = column.ColumnKey, ColumnName = column.HeaderLabel };
            // The base class fills the cell's content according to the column. The cell is passed
            // by reference.
            MapExcelSheetCell(export, column, exportTrackingFields, ref cell);

            row.Cells.Add(cell);
        }

        return row;
    }
}

/*
 * Builds an Excel workbook from association export records, with one sheet per association
 * definition. MapToExcelBook groups the records by definition id and hands each group to
 * MapToExcelSheet. That method resolves the definition, names the sheet, builds the columns and
 * then maps each record to a row. The columns come in two blocks: first a block per element
 * definition, holding fields of the metadata linked through that element, then the association's
 * own fields. Column building and cell filling are done by the base class, and one set of sheet
 * names is threaded through every sheet.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Export.Entities;
using CalreVik.Framework.FileSystem.Excel.Type;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.Export.Mappers
{
    public class ExportAssociationExcelMapperService : ExportExcelMapperServiceBase, IExportAssociationExcelMapperService
    {
        private readonly IAssociationDefinitionService _associationDefinitionService;
        private readonly IFieldService _fieldService;
        private readonly IMetadataTypeService _metadataTypeService;

        public ExportAssociationExcelMapperService(
            IAssociationDefinitionService associationDefinitionService,
            IFieldService fieldService,
            IMetadataTypeService metadataTypeService,
            IFieldCategoryService fieldCategoryService,
            IUITranslationProvider uITranslationProvider) : base(fieldCategoryService, uITranslationProvider)
        {
            _associationDefinitionService = associationDefinitionService;
            _fieldService = fieldService;
            _metadataTypeService = metadataTypeService;
        }

        public ExcelBook MapToExcelBook(
            List<AssociationExport> associationExports,
            bool exportTrackingFields,
            Core.Entities.Globalization.ILanguage language)
        {
            var excelBook = new ExcelBook();
            // GroupBy keeps each key at the position where it first appears, so sheets follow that
            // order; records with definition ids 7, 3, 7 give a sheet for 7 holding two rows, then
            // a sheet for 3 holding one.
            var groupedAssociationByAssociationDefinitionId = associationExports.GroupBy(me => me.AssociationDefinitionId);

            // One set serves the whole book and is passed by ref to each sheet, so names taken by
            // earlier sheets are visible when later sheets are named.
            var allSheetNames = new HashSet<string>();
            foreach (var associationExportGroup in groupedAssociationByAssociationDefinitionId)
            {
                var excelSheet = MapToExcelSheet(associationExportGroup, exportTrackingFields, language, ref allSheetNames);
                excelBook.Sheets.Add(excelSheet);
            }

            return excelBook;
        }

        private ExcelSheet MapToExcelSheet(
            IGrouping<long, AssociationExport> associationExportGroup,
            bool exportTrackingFields,
            Core.Entities.Globalization.ILanguage language,
            ref HashSet<string> sheetNames)
        {
            var associationDefinitionId = associationExportGroup.Key;
            // The group key is the definition id, and the definition supplies both the sheet label
            // and the element definitions that drive the metadata columns.
            var associationDefinition = _associationDefinitionService.GetById(associationDefinitionId);

            string sheetName = associationDefinition.GetLabel(language);

            var excelSheet = new ExcelSheet();

            excelSheet.LoadSheetName(sheetName, language, _uiTranslationProvider, ref sheetNames);

            ExcelSheetColumn columnWorkflow = null;
            var columns = new List<ExcelSheetColumn>();

            // Materialized once because the list is scanned both while building columns and while
            // mapping rows.
            var associationExportList = associationExportGroup.ToList();

            // Metadata columns are added before the association's own fields, so they sit leftmost
            // in the sheet.
            var columnsMetadataAssociatedFromAssociation = this.GenerateColumnForMetadataAssociatedFromAssociation(associationDefinition, associationExportList, exportTrackingFields, language, ref columnWorkflow);
            columns.AddRange(columnsMetadataAssociatedFromAssociation);

            // Only fields that carry a value in at least one record become columns; a field of the
            // definition with no value anywhere gets no column.
            var allFieldIdsToExportForAssociation = associationExportList.SelectMany(me => me.FieldsAndFieldValues.Select(ffv => ffv.FieldId)).Distinct().ToList();
            // Column order follows the order returned by the field service, not the order in which
            // the ids were collected.
            var allFieldsForAssociation = _fieldService.GetAllForAssociationDefinition(associationDefinition).Where(f => allFieldIdsToExportForAssociation.Contains(f.Id.Value)).ToList();

            var label = _uiTranslationProvider.GetLabel("Generic.Labels", "association", language);
            // The index column stays null here, and MapToExcelSheetRow uses that to read these
            // cells from the association record itself rather than from a linked metadata
            // instance; headers read as association label->field label.
            var columnsForAssociations = GenerateColumnForFields(allFieldsForAssociation, false, exportTrackingFields, language, ref columnWorkflow, default, label);

            columns.AddRange(columnsForAssociations);

            excelSheet.Columns = columns;

            foreach (var associationExport in associationExportList)
            {
                var excelSheetRow = this.MapToExcelSheetRow(associationExport, excelSheet.Columns, exportTrackingFields);
                excelSheet.Rows.Add(excelSheetRow);
            }

            return excelSheet;
        }

        /// <summary>
        /// Walks the sheet's columns in order and fills each cell either from the association or
        /// from the metadata instance that the column's index column points to.
        /// </summary>
        private ExcelSheetRow MapToExcelSheetRow(AssociationExport export, List<ExcelSheetColumn> columns, bool exportTrackingFields)
        {
            var excelSheetRow = new ExcelSheetRow
            {
                EntityId = export.AssociationId
            };

            foreach (var column in columns)
            {
                var excelSheetRowCell = new ExcelSheetRowCell
                {
                    ColumnKey = column.ColumnKey,
                    ColumnName = column.HeaderLabel
                };

                if (column.IndexColumn is not null)
                {
                    // When the record has no metadata for this element definition, the cell is not
                    // added at all, so such a row holds fewer cells than the sheet has columns.
                    if (!export.SortedMetadataWithElementDefinition.ContainsKey(column.IndexColumn.Value))
                    {
                        continue;
                    }

                    var metadataId = export.SortedMetadataWithElementDefinition[column.IndexColumn.Value];
                    // A metadata id with no matching associated instance still adds a cell, but
                    // leaves it without content.
                    var targetMetadataInstanceAssociated = export.MetadataInstancesAssociated.FirstOrDefault(mia => mia.MetadataId == metadataId);
                    if (targetMetadataInstanceAssociated is not null)
                    {
                        MapExcelSheetCell(targetMetadataInstanceAssociated, column, exportTrackingFields, ref excelSheetRowCell);
                    }
                }
                else
                {
                    // Columns without an index column hold the association's own fields and its
                    // tracking data.
                    MapExcelSheetCell(export, column, exportTrackingFields, ref excelSheetRowCell);
                }

                excelSheetRow.Cells.Add(excelSheetRowCell);
            }

            return excelSheetRow;
        }

        /// <summary>
        /// Builds the metadata column blocks, one per element definition whose metadata type is
        /// found, with headers of the form type label-&gt;link termination label-&gt;field label.
        /// </summary>
        private List<ExcelSheetColumn> GenerateColumnForMetadataAssociatedFromAssociation(
            AssociationDefinition associationDefinition,
            List<AssociationExport> associationExportList,
            bool exportTrackingFields,
            Core.Entities.Globalization.ILanguage language,
            ref ExcelSheetColumn columnWorkflow)
        {
            List<ExcelSheetColumn> columns = new List<ExcelSheetColumn>();

            // Element definitions are ordered by link termination and then by id, and keyed by
            // element definition id with the metadata type id as value; a repeated id or a null Id
            // or MetadataTypeId throws here.
            var dictionary = associationDefinition.ElementDefinitions
                .OrderBy(ed => ed.AssociationLinkTerminationId)
                .ThenBy(ed => ed.Id)
                .ToDictionary(ced => ced.Id.Value, ced => ced.MetadataTypeId.Value);

            var metadataTypeIds = dictionary.Values.ToList();
            // All metadata types are fetched in one call rather than one lookup per element
            // definition.
            var metadataTypes = _metadataTypeService.GetByIds(metadataTypeIds);

            foreach (var item in dictionary)
            {
                var targetMetadataType = metadataTypes.FirstOrDefault(mt => mt.Id == item.Value);
                // An element definition whose type is not returned produces no columns, so its
                // metadata never reaches the sheet.
                if (targetMetadataType is not null)
                {
                    // Collects the ids of fields that hold a value on the linked instance in any
                    // record; records that lack this element, or whose linked instance is missing,
                    // add nothing.
                    var allFieldIdsToExportForMetadataType = associationExportList
                        .Where(ae => ae.SortedMetadataWithElementDefinition.ContainsKey(item.Key))
                        .SelectMany(ae =>
                        {
                            var metadataId = ae.SortedMetadataWithElementDefinition[item.Key];
                            var metadataInstanceAssociated = ae.MetadataInstancesAssociated.FirstOrDefault(mia => mia.MetadataId == metadataId);
                            if (metadataInstanceAssociated is null)
                            {
                                return Enumerable.Empty<long>();
                            }

                            return metadataInstanceAssociated.FieldsAndFieldValues.Select(ffv => ffv.FieldId);
                        }).Distinct().ToList();

                    var allFieldsForMetadataType = _fieldService.GetAllForMetadataType(targetMetadataType)
                        .Where(f => allFieldIdsToExportForMetadataType.Contains(f.Id.Value))
                        .ToList();

                    // First cannot fail here because the key came from the same
                    // ElementDefinitions; for a type labelled Site and a termination labelled
                    // Owner the prefix is Site->Owner, and a field labelled Name then becomes
                    // Site->Owner->Name.
                    var labelByLanguage = associationDefinition.ElementDefinitions.First(ed => ed.Id == item.Key).AssociationLinkTermination.GetLabel(language);
                    var headerLabel = $"{targetMetadataType.GetLabel(language)}->{labelByLanguage}";
                    // Passing item.Key as the index column ties these cells to this element
                    // definition when rows are mapped.
                    var columnForMetadata = GenerateColumnForFields(allFieldsForMetadataType, false, exportTrackingFields, language, ref columnWorkflow, item.Key, headerLabel);
                    columns.AddRange(columnForMetadata);
                }
            }

            return columns;
        }
    }
}

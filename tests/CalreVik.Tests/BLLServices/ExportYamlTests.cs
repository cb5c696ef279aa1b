/*
 * Covers two exports. The first maps a semantic layer to YAML text and checks its header, key
 * order and the keys left out. The second writes an Excel workbook with ExcelFileManager and reads
 * it back with the Open XML SDK to check sheet names and where each cell lands.
 */
using CalreVik.BLL.Services.Export.Entities.Yaml;
using CalreVik.BLL.Services.Export.Mappers.Yaml;
using CalreVik.Framework.Export;
using CalreVik.Framework.FileSystem.Excel;
using CalreVik.Framework.FileSystem.Excel.Type;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Xunit;

namespace CalreVik.Tests.BLLServices
{
    public class ExportYamlTests
    {
        [Fact]
        public void Semantic_layer_is_written_after_the_header_with_version_first_and_nulls_left_out()
        {
            var layer = new OssieSemanticLayer
            {
                Name = "Sales",
                Description = "Sales model",
                Datasets = new List<OssieDataset> { new OssieDataset { Name = "orders", Source = "dbo.orders" } }
            };

            var yaml = new ExportMetadataYamlMapperService().MapToYamlContent(layer);

            Assert.StartsWith("# yaml-language-server:", yaml);
            // The body starts after the first blank line. TrimStart removes the two newlines that
            // Substring keeps. If the text had no blank line, IndexOf would return -1 and
            // Substring would throw.
            var body = yaml.Substring(yaml.IndexOf(Environment.NewLine + Environment.NewLine, StringComparison.Ordinal)).TrimStart();
            Assert.StartsWith("version: 0.2.0.dev0", body);
            Assert.True(body.IndexOf("name: Sales", StringComparison.Ordinal) < body.IndexOf("datasets:", StringComparison.Ordinal));
            Assert.Contains("source: dbo.orders", body);
            // The vendor name is written even though the layer never sets it.
            Assert.Contains("vendor_name: CalreVik", body);
            // The dataset has no description, so no empty description key is written for it.
            Assert.Single(body.Split('\n'), l => l.TrimStart().StartsWith("description:"));
        }

        [Fact]
        public void An_excel_export_keeps_each_value_under_its_header_and_gives_each_sheet_its_own_name()
        {
            var sheetNames = new HashSet<string>();
            var book = new ExcelBook { PathToWrite = Path.Combine(Path.GetTempPath(), "export-" + Guid.NewGuid().ToString("N") + ".xlsx") };
            // One name is the other plus a suffix. The check below requires only that the sheet
            // names in the file differ when case is ignored.
            foreach (var name in new[] { "Tables_1", "Tables" })
            {
                var sheet = new ExcelSheet();
                // The same set is passed by reference for both sheets, so each name is checked
                // against those already taken.
                sheet.LoadSheetName(name, null, null, ref sheetNames);
                sheet.Columns.Add(new ExcelSheetColumn { HeaderLabel = "Name", ColumnId = 1 });
                sheet.Columns.Add(new ExcelSheetColumn { HeaderLabel = "Owner", ColumnId = 2 });
                sheet.Columns.Add(new ExcelSheetColumn { HeaderLabel = "Status", ColumnId = 3 });
                // The row has no value for the middle column.
                var row = new ExcelSheetRow { EntityId = 7 };
                // The column key is the column's id as text, which is how a cell is matched to its
                // header.
                row.Cells.Add(new ExcelSheetRowCell { ColumnKey = "1", ColumnName = "Name", Content = "orders" });
                row.Cells.Add(new ExcelSheetRowCell { ColumnKey = "3", ColumnName = "Status", Content = "active" });
                sheet.Rows.Add(row);
                book.Sheets.Add(sheet);
            }

            try
            {
                Assert.Equal(ExportResultEnum.Success, new ExcelFileManager().GenerateFile(book));

                // The using declaration disposes the document at the end of the try block, before
                // the finally block deletes the file.
                using var document = SpreadsheetDocument.Open(book.PathToWrite, false);
                var names = document.WorkbookPart.Workbook.Descendants<Sheet>().Select(s => s.Name.Value).ToList();
                Assert.Equal(names.Count, names.Distinct(StringComparer.OrdinalIgnoreCase).Count());
                foreach (var worksheetPart in document.WorkbookPart.WorksheetParts)
                {
                    var rows = worksheetPart.Worksheet.Descendants<Row>().ToList();
                    // A shared-string cell's value is an index, so these comparisons need the text
                    // written in the cell itself. The row must also contain a cell for Owner: if
                    // that cell were left out, Elements<Cell> would give two items instead of
                    // three.
                    Assert.Equal(new[] { "Name", "Owner", "Status" }, rows[0].Elements<Cell>().Select(c => c.CellValue?.Text ?? ""));
                    Assert.Equal(new[] { "orders", "", "active" }, rows[1].Elements<Cell>().Select(c => c.CellValue?.Text ?? ""));
                }
            }
            finally
            {
                // The temporary file is deleted even when an assertion fails.
                File.Delete(book.PathToWrite);
            }
        }
    }
}

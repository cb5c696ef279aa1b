/*
 * Writes an ExcelBook to an .xlsx file at its PathToWrite with the Open XML SDK, one worksheet per
 * ExcelSheet. Each sheet gets a header row from its columns and then one row per data row, with
 * cells placed by matching their column key to the header order. All cells are written as strings,
 * and text over the cell length limit is cut, which turns the result from Success into Warning.
 * The result and the per-file logger live in fields that InitGeneration resets at the start of
 * each call and the cell code updates. A missing path or any exception returns Error.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using CalreVik.Framework.Export;
using CalreVik.Framework.FileSystem.Excel.Type;
using CalreVik.Framework.FileSystem.Logger.Export;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Framework.FileSystem.Excel
{
    public class ExcelFileManager
    {
        /// <summary>
        /// Excel's per-cell character limit; a 40000-character text keeps only its first 32767
        /// characters.
        /// </summary>
        private const int MaxCellTextLength = 32767;

        private ILogger Logger = LogManager.GetCurrentClassLogger();
        private ExportResultEnum _generationResultEnum;

        /// <summary>
        /// Generates the excel file base on data into ExcelBook.
        /// </summary>
        /// <param name="book">Object that contains all data for export.</param>
        /// <returns>ExportResultEnum</returns>
        public ExportResultEnum GenerateFile(ExcelBook book)
        {
            if (string.IsNullOrEmpty(book.PathToWrite))
            {
                Logger.Error("Cannot generate Excel file because the path to write not defined");
                return ExportResultEnum.Error;
            }

            // Runs after the path check, so the missing-path error above goes to whichever logger
            // the field already holds.
            InitGeneration(book);

            try
            {
                using var document = SpreadsheetDocument.Create(book.PathToWrite, SpreadsheetDocumentType.Workbook);
                WorkbookPart workbookPart = document.AddWorkbookPart();
                workbookPart.Workbook = new Workbook();

                Sheets sheets = document.WorkbookPart.Workbook.AppendChild(new Sheets());
                uint sheetIndex = 1;

                foreach (ExcelSheet excelSheet in book.Sheets)
                {
                    WorksheetPart worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
                    Worksheet worksheet = new Worksheet();
                    SheetData sheetData = CreateSheetData(excelSheet);
                    worksheet.AppendChild(sheetData);
                    worksheetPart.Worksheet = worksheet;
                    // Id links the sheet entry to its worksheet part, and SheetId counts from 1. A
                    // sheet using the default name gets its position appended, so a default label
                    // at the second position ends with " 2".
                    Sheet sheet = new Sheet()
                    {
                        Id = document.WorkbookPart.GetIdOfPart(worksheetPart),
                        SheetId = sheetIndex,
                        Name = excelSheet.IsDefaultSheetName
                            ? $"{excelSheet.SheetName} {sheetIndex}"
                            : excelSheet.SheetName
                    };
                    sheets.Append(sheet);
                    sheetIndex++;
                }

                // The workbook is saved here, and the package is written out when the using
                // declaration disposes the document on leaving the try block.
                workbookPart.Workbook.Save();
                return _generationResultEnum;
            }
            catch (Exception ex)
            {
                Logger.Error("Error occurred while generating Excel file - Message : " + ex.Message);
                return ExportResultEnum.Error;
            }
        }

        private void InitGeneration(ExcelBook book)
        {
            string excelFileName = System.IO.Path.GetFileNameWithoutExtension(book.PathToWrite);
            Logger = ExportProcessingLogger.Get(excelFileName);
            _generationResultEnum = ExportResultEnum.Success;
        }

        private SheetData CreateSheetData(ExcelSheet excelSheet)
        {
            SheetData sheetData = new SheetData();
            (List<string> columnIdsOrdered, Row rowHeader) = CreateHeaderRow(excelSheet);
            sheetData.Append(rowHeader);

            // Rows carry no explicit row index; this number is passed on only for the truncation
            // log.
            long index = 2; //Header is defined as the first row
            foreach (var row in excelSheet.Rows)
            {
                sheetData.Append(CreateRowContent(row, columnIdsOrdered, index));
                index++;
            }

            return sheetData;
        }

        private (List<string> columnIdsOrdered, Row headerRow) CreateHeaderRow(ExcelSheet sheet)
        {
            List<string> columnIdsOrdered = new List<string>();

            Row rowHeader = new Row();
            foreach (var columnName in sheet.Columns)
            {
                rowHeader.Append(CreateCell(columnName.HeaderLabel));
                // Keys are collected in header order, and CreateRowContent places cells by them;
                // for example, IndexColumn 3, group 7 and id 12 give the key 3_7_12.
                columnIdsOrdered.Add(columnName.ColumnKey);
            }

            return (columnIdsOrdered, rowHeader);
        }

        private Row CreateRowContent(ExcelSheetRow sheetRow, List<string> columnIdsOrdered, long rowIndex)
        {

            Row rowContent = new Row();
            // Each header column gets one cell, in header order. A column with no matching cell
            // is written as an empty cell, and cells whose key is not a header column are skipped.
            foreach (var columnId in columnIdsOrdered)
            {
                // Only the first cell with a given key is used, and two header columns that share
                // a key both receive that cell.
                var matchingCells = sheetRow.Cells.Where(c => c.ColumnKey == columnId).Take(1).ToList();
                rowContent.Append(matchingCells.Count == 0
                    ? new Cell()
                    : CreateCellForContent(matchingCells[0].Content, matchingCells[0].ColumnName, rowIndex, sheetRow.EntityId));
            }

            return rowContent;
        }

        private Cell CreateCellForContent(string text, string columnName, long rowIndex, long entityId)
        {
            if (!string.IsNullOrEmpty(text) && text.Length > MaxCellTextLength)
            {
                text = text.Substring(0, MaxCellTextLength);
                Logger.Warn($"The text has been truncated. Maximum cell text length is {MaxCellTextLength}. Column name : {columnName} - Row index : {rowIndex} - Entity id : {entityId}");
                // Once set, Warning stays for the rest of the call.
                _generationResultEnum = ExportResultEnum.Warning;
            }

            return CreateCell(text);
        }

        private Cell CreateCell(string text)
        {
            Cell cell = new Cell();
            cell.CellValue = new CellValue(text);
            // Every value, header labels and numbers included, is stored with the String data
            // type.
            cell.DataType = CellValues.String;
            return cell;
        }
    }
}

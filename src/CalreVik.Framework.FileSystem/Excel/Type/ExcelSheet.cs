using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Framework.FileSystem.Excel.Type
{
    public class ExcelSheet
    {
        /// <summary>
        /// Leaves room within the 31-character sheet name limit for a short "_n" suffix that is
        /// added for uniqueness.
        /// </summary>
        private const int MaxSheetNameLength = 29;

        /// <summary>
        /// Name of the current sheet which is displayed into Excel Software.
        /// </summary>
        public string SheetName { get; private set; }

        /// <summary>
        /// List of column of sheet
        /// </summary>
        public List<ExcelSheetColumn> Columns { get; set; }

        /// <summary>
        /// List of row of sheet
        /// </summary>
        public List<ExcelSheetRow> Rows { get; set; }

        /// <summary>
        /// True if the default sheet name is used
        /// </summary>
        public bool IsDefaultSheetName { get; private set; }

        /// <summary>
        /// Constructor which initializes the column and row lists.
        /// </summary>
        public ExcelSheet()
        {
            Columns = new List<ExcelSheetColumn>();
            Rows = new List<ExcelSheetRow>();
        }

        /// <summary>
        /// Load the name of Sheet for Excel file generation from a string.
        /// The length of the sheet name should be limited to avoid exception while generating the Excel file.
        /// </summary>
        /// <param name="name">Name to display for the sheet.</param>
        /// <param name="language">Language used for translation</param>
        /// <param name="uITranslationProvider">Service for translation</param>
        /// <param name="sheetNames">Names already generated </param>
        public void LoadSheetName(string name, ILanguage language, IUITranslationProvider uITranslationProvider, ref HashSet<string> sheetNames)
        {
            // The uniqueness suffix is applied before truncation and then checked again on the
            // truncated name. The name is added to sheetNames, so callers must share the same set
            // across sheets.
            if (!string.IsNullOrEmpty(name))
                name = UnicityName(name, sheetNames);

            if (string.IsNullOrEmpty(name))
            {
                SheetName = uITranslationProvider.GetLabel("Translations.Export", "defaultSheetName", language);
                IsDefaultSheetName = true;
            }
            else if (name.Length > MaxSheetNameLength)
            {
                var newName = name.Substring(0, MaxSheetNameLength);
                newName = UnicityName(newName, sheetNames);
                SheetName = newName;
            }
            else
                SheetName = name;

            sheetNames.Add(SheetName);
        }

        private string UnicityName(string name, HashSet<string> sheetNames)
        {
            // Counts regex matches of the name within all existing names joined by ';'. Names that
            // merely contain the name also count. For example, with {"Data", "Data_1"}, "Data"
            // matches twice and becomes "Data_2".
            int nameCount = System.Text.RegularExpressions.Regex.Count(string.Join(';', sheetNames), System.Text.RegularExpressions.Regex.Escape(name) + @"(_\d+)?");
            if (nameCount > 0 || sheetNames.Contains(name, StringComparer.OrdinalIgnoreCase))
            {
                nameCount = Math.Max(nameCount, 1);
                while (sheetNames.Contains($"{name}_{nameCount}", StringComparer.OrdinalIgnoreCase))
                    nameCount++;
                name = $"{name}_{nameCount}";
            }

            return name;
        }
    }
}

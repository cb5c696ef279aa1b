/*
 * Reads one universe table from a late-bound COM object into a list of column descriptions that
 * carry a base, table and physical source columns. IniWithBoObject captures the uppercased name,
 * alias and derived flags, original table name and column names, releasing each column object as
 * it goes. For a derived table, the stored SQL is cleaned of prompt, variable and derived-table
 * markers, then parsed, and each output column is mapped to "base.table.column" strings in
 * _columnsDico. AnalyseColumns must run after that step, because it reads _columnsDico and the
 * _strTableOrigine that parsing may overwrite. Failures are logged as warnings and swallowed.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;

using CalreVik.Connectivity.Core;
using CalreVik.BLL.Services;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Collections;
using NLog;
using CalreVik.BLL.Services.Connectivity.SqlParser;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models;
using CalreVik.BLL.Services.Metier;

namespace CalreVik.Connectivity.SAPBIUnivers
{
    public class SAPBIUniversTable
    {
        public Boolean _isDerived = false;
        public Boolean _isAlias = false;
        public string _strName = "";
        /// <summary>
        /// Set from the OriginalTable name, then overwritten for a derived table by each source
        /// table met during parsing, so the last one wins.
        /// </summary>
        public string _strTableOrigine = "";
        private string _strSqlOfDerivedTable = "";

        private List<string> _realColumnList = new List<string>();

        private Boolean _isConstant = false;

        /// <summary>
        /// Key is the output column name as the parser returns it; the value lists the
        /// "base.table.column" sources of that column.
        /// </summary>
        private Dictionary<string, List<string>> _columnsDico = new Dictionary<string, List<string>>();
        private Dictionary<String, bool> _isColumnStarModelDico = new Dictionary<string, bool>();
        /// <summary>
        /// Result of AnalyseColumns: one entry for each column that is analysed without error.
        /// </summary>
        private List<SAPBIUniversColumns> _lstColumnsMa = new List<SAPBIUniversColumns>();
        
        public void IniWithBoObject(ref object tableU, ILogger logger, SqlParserService sqlParserService, ref DatabaseElement database)
        {
            try
            {
                _strName = GetProperty(tableU, "Name").ToString().ToUpper();
                _isAlias = Conversions.ToBoolean(GetProperty(tableU, "IsAlias"));

                _isDerived = Conversions.ToBoolean(GetProperty(tableU, "IsDerived"));
                // The property is read only when it is non-null, and the name is uppercased like
                // _strName.
                if (GetProperty(tableU, "OriginalTable") != null) _strTableOrigine = GetProperty(GetProperty(tableU, "OriginalTable"), "Name").ToString().ToUpper();

                foreach (object o in (IEnumerable)GetProperty(tableU, "Columns"))
                {
                    object column = o;
                    _realColumnList.Add(GetProperty(column, "Name").ToString().ToUpper());
                    // Each column COM object is released as soon as its name has been read.
                    FreeMemory(ref column);
                }

                // Must precede AnalyseColumns, which reads the map and origin that this step
                // fills.
                if (_isDerived)
                {
                    _strSqlOfDerivedTable = Conversions.ToString(GetProperty(tableU, "SqlOfDerivedTable"));
                    AnalyseDerivedTableNew(logger, sqlParserService, ref database);
                }

                AnalyseColumns(logger);
            }
            catch (Exception ex)
            {
                // A failure here ends initialisation, so AnalyseColumns may not run and the column
                // list can stay empty.
                logger.Warn(ex, "Problem during table analyse : " + _strName);
            }
        }

        private static object GetProperty(object target, string propertyName)
        {
            // Reads a property by name at runtime with no arguments.
            return NewLateBinding.LateGet(target, null, propertyName, new object[0], null, null, null);
        }

        private void FreeMemory(ref object obj)
        {
            System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
            obj = null;
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        //--START----------------------- Methodes pour la construction d'objet principaux (Méthodes)----------------------------
        private void AnalyseColumns(ILogger logger)
        {
            foreach (string columnName in _realColumnList)
            {
                SAPBIUniversColumns uColumn = new SAPBIUniversColumns();
                string strTable = "";
                string strBase = "";
                string retTableAlias = "";
                string retBaseAlias = "";
                try
                {
                    // An alias takes its base and table from the original table name instead of
                    // its own name.
                    if (_isAlias)
                    {
                        Regex rgx1 = new Regex("\\\"?\\w+\\\"?");
                        MatchCollection matchesdouble = rgx1.Matches(_strTableOrigine);

                        if (matchesdouble.Count != 0)
                        {
                            // Example: "DB.\"T1\"" gives the matches "DB" and "\"T1\"", so the
                            // table is "\"T1\"" and the base is "DB"; a three-part name leaves the
                            // base empty.
                            retTableAlias = matchesdouble[matchesdouble.Count - 1].Value;
                            if (matchesdouble.Count == 2) retBaseAlias = matchesdouble[matchesdouble.Count - 2].Value;
                        }
                        else
                        {
                            retTableAlias = "";
                        }
                    }
                    // Unlike the alias pattern, this one also accepts parentheses and spaces
                    // inside a part, so "DB.MY TABLE" splits into "DB" and "MY TABLE".
                    Regex rgx = new Regex("\\\"?[\\w\\(\\)\\s]+\\\"?");
                    MatchCollection matches = rgx.Matches(_strName);

                    if (matches.Count != 0)
                    {
                        strTable = matches[matches.Count - 1].Value;
                        if (matches.Count == 2) strBase = matches[matches.Count - 2].Value;
                    }
                    else
                    {
                        strTable = "";
                    }

                    uColumn._strColonne = columnName.ToUpper();
                    if (_isDerived)
                    {
                        uColumn._blnIsDerived = _isDerived;
                        if (_isColumnStarModelDico.ContainsKey(uColumn._strColonne)) uColumn._isStarModel = _isColumnStarModelDico[uColumn._strColonne];

                        // When the only mapped column is "*", any character followed by a star in
                        // its first source is replaced with "." plus the column, so "BASE.T.*"
                        // becomes "BASE.T.COL".
                        if (_columnsDico.Count == 1 & _columnsDico.ContainsKey("*"))
                        {
                            List<string> result = new List<string>();
                            result.Add(System.Text.RegularExpressions.Regex.Replace(_columnsDico["*"][0].ToString(), @".\*", "." + columnName));
                            uColumn._strPhysiqueCol = result;
                        }
                        else if (_columnsDico.ContainsKey(uColumn._strColonne)) uColumn._strPhysiqueCol = _columnsDico[uColumn._strColonne];
                        else if (_columnsDico.ContainsKey(_strTableOrigine + "." + uColumn._strColonne)) uColumn._strPhysiqueCol = _columnsDico[_strTableOrigine + "." + uColumn._strColonne];
                    }

                    if (_isAlias)
                    {
                        uColumn._strTable = retTableAlias.ToUpper();
                        uColumn._strBase = retBaseAlias.ToUpper();
                    }
                    else
                    {
                        uColumn._strTable = strTable.ToUpper();
                        uColumn._strBase = strBase.ToUpper();
                    }

                    // Example: base "DB", table "T" and column "C" give "DB.T.C"; an empty base
                    // gives "T.C".
                    uColumn._strConcat = "";
                    if (!string.IsNullOrEmpty(uColumn._strBase)) uColumn._strConcat = uColumn._strBase + ".";
                    uColumn._strConcat += uColumn._strTable + "." + uColumn._strColonne;
                    _lstColumnsMa.Add(uColumn);
                }
                catch (Exception ex)
                {
                    // Only this column is skipped; the remaining columns are still analysed.
                    logger.Warn(ex, "Problem during column analyse : " + columnName);
                }
            }
        }

        /// <summary>
        /// Decodes HTML entities and uppercases the SQL, then turns each universe marker into
        /// something the SQL parser can read. string.Replace swaps every identical occurrence of
        /// each match.
        /// </summary>
        private string ReplaceBusinessObject(string sqlOfDerivedTableTmp)
        {
            sqlOfDerivedTableTmp = HttpUtility.HtmlDecode(sqlOfDerivedTableTmp);
            sqlOfDerivedTableTmp = sqlOfDerivedTableTmp.ToUpper();
            Regex rgx;

            // Matches @PROMPT calls whose arguments hold one level of nested parentheses and end
            // with a quote; a balancing group tracks the parentheses. Each match becomes the
            // literal ' '.
            rgx = new Regex("@PROMPT(?'Open'\\()([^\\(\\)]*(?'Open'\\()[^\\(\\)]*(?'Close'\\))[^\\(\\)]*)*'(?'Close'\\))");
            MatchCollection matches = rgx.Matches(sqlOfDerivedTableTmp);
            foreach (Match match in matches) sqlOfDerivedTableTmp = sqlOfDerivedTableTmp.Replace(match.Value, @"' '");

            // The balancing groups pop one open parenthesis for each close, so @PROMPT calls with
            // any nesting depth are replaced as a whole.
            rgx = new Regex("@PROMPT((\\s)*(?'Open'\\()[^\\(\\)]*)+((?'Close-Open'\\)[^\\(\\)]*)*\\))");
            matches = rgx.Matches(sqlOfDerivedTableTmp);
            foreach (Match match in matches) sqlOfDerivedTableTmp = sqlOfDerivedTableTmp.Replace(match.Value, @"' '");

            rgx = new Regex("@VARIABLE((\\s)*(?'Open'\\()[^\\(\\)]*)+((?'Close-Open'\\)[^\\(\\)\\']*)*'(\\s)*\\))");
            matches = rgx.Matches(sqlOfDerivedTableTmp);
            foreach (Match match in matches) sqlOfDerivedTableTmp = sqlOfDerivedTableTmp.Replace(match.Value, @"' '");
            
            rgx = new Regex("@VARIABLE((\\s)*(?'Open'\\()[^\\(\\)]*)+((?'Close-Open'\\)[^\\(\\)]*)*(\\s)*\\))");
            matches = rgx.Matches(sqlOfDerivedTableTmp);
            foreach (Match match in matches) sqlOfDerivedTableTmp = sqlOfDerivedTableTmp.Replace(match.Value, @"' '");

            // Removes the "?'," remnants that are left up to the next closing parenthesis.
            rgx = new Regex("\\?\\'\\,[\\w\\'\\,\\s\\:]*\\)");
            matches = rgx.Matches(sqlOfDerivedTableTmp);
            foreach (Match match in matches) sqlOfDerivedTableTmp = sqlOfDerivedTableTmp.Replace(match.Value, "");

            // Example: @DERIVEDTABLE('DT1') becomes DT1, with quotes trimmed from the captured
            // name.
            rgx = new Regex("@DERIVEDTABLE((?'Open'\\()(?<TABLE>[^\\(\\)]+)(?'Close'\\)))");
            matches = rgx.Matches(sqlOfDerivedTableTmp);
            foreach (Match match in matches) sqlOfDerivedTableTmp = sqlOfDerivedTableTmp.Replace(match.Value, match.Groups["TABLE"].ToString().Trim('\"', '\''));

            return sqlOfDerivedTableTmp;
        }

        public void AnalyseDerivedTableNew(ILogger logger, SqlParserService sqlParserService, ref DatabaseElement database)
        {
            string sqlOfDerivedTableTmp = ReplaceBusinessObject(_strSqlOfDerivedTable);

            try
            {
                // The foreach below casts each parsed element to ColumnElement, and any error in
                // parsing or casting goes to the catch.
                List<ICartographyElement> oElementsNew = (List<ICartographyElement>)sqlParserService.Parsing(sqlOfDerivedTableTmp, database.Technology, database);

                // The database name becomes the base prefix of every source string.
                string strBase = database.Name;
                // Declared outside the loops, so a source column with no table reuses the previous
                // table name, or "" if none has been seen yet.
                string tableName = "";
                
                foreach (ColumnElement columnElement in oElementsNew)
                {
                    // Duplicate output names share one list, and their sources accumulate.
                    if (!_columnsDico.ContainsKey(columnElement.Name)) _columnsDico.Add(columnElement.Name, new List<string>());

                    foreach (ColumnElement columnElementSource in ((ColumnElement)columnElement).GetSourceElements())
                    {
                        string columnName = columnElementSource.Name.ToUpper();
                        if (columnElementSource.TableOrView != null)
                        {
                            if (columnElementSource.TableOrView.Name == "CONSTANT") _isConstant = true;
                            tableName = columnElementSource.TableOrView.Name.ToUpper();
                            _strTableOrigine = tableName;
                        }

                        // Example: base "DWH", table "SALES" and column "AMOUNT" give
                        // "DWH.SALES.AMOUNT".
                        string concatStr = strBase + "." + tableName + "." + columnName;
                        _columnsDico[columnElement.Name].Add(concatStr);
                    }
                }

            }
            catch (Exception ex)
            {
                // The log message contains the cleaned SQL rather than the raw SQL.
                logger.Warn(ex, "Erreur lors de l'analyse de la requête concernant la table dérivée : " + sqlOfDerivedTableTmp);
            }

        }
        //--END-------------------- Methodes pour la construction d'objet principaux (Méthodes)----------------------------

    }
}

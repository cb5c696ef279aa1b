/*
 * Builds a column map for one table of an SAP BusinessObjects universe, read from a late-bound COM
 * table object. IniWithBoObject reads the table's name, its alias and derived flags, its original
 * table and its column names. For a derived table, it cleans the derived SQL of @PROMPT, @VARIABLE
 * and @DERIVEDTABLE calls and passes it to the SQL parser to learn which database.table.column
 * feeds each output column. AnalyseColumns then turns every column name into a SAPBIUniversColumns
 * entry. GetTableNameOrigin and GetColNameOrigin answer lookups from that list, so they give
 * useful results only after IniWithBoObject has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.Web;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using NLog;
using SqlParser = CalreVik.Framework.SqlParser.SqlParserService;



namespace CalreVik.Connectivity.SAPBIUnivers
{
    public class SAPBIUniversTable
    {
        public bool _isDerived; //true if IS_DERIVED_TABLE property is yes
        public bool _isAlias; //true if IS_ALIAS of the table is yes
        public string _strName; //Name of the table in our resources
        /// <summary>
        /// AnalyseDerivedTableNew also overwrites this with the last source table the parser
        /// reports, so for a derived table it ends up holding that table instead.
        /// </summary>
        public string _strTableOrigine; //name of the table where I could find my columns
        private string _strSqlOfDerivedTable; //SQL of Derived Table in SAP BO
        private List<string> _realColumnList; //List of columns for this table
        private bool _isConstant; //true if columns in universe are constant
        /// <summary>
        /// A dictionary whose only key is "*" means the derived SQL selects every column of one
        /// source, and AnalyseColumns expands it for each column.
        /// </summary>
        private Dictionary<string, List<string>> _columnsDico; //Dictionnary of columns who is describe in a derived table with this format : Dico(Col_name,List of (bdd_name + table_name + col_name))
        private Dictionary<string, bool> _isColumnStarModelDico; //Dictionnary to know weither or not a column is  SharpAlias. tableName.columnsName(*)
        private List<SAPBIUniversColumns> _lstColumnsMa; //List of Columns : for My Analyses in SAP BI

        public SAPBIUniversTable()
        {
            _isDerived = false;
            _isAlias = false;
            _strName = "";
            _strTableOrigine = "";
            _strSqlOfDerivedTable = "";
            _realColumnList = new List<string> { };
            _isConstant = false;
            _columnsDico = new Dictionary<string, List<string>>();
            _isColumnStarModelDico = new Dictionary<string, bool>();
            _lstColumnsMa = new List<SAPBIUniversColumns>();
        }

        /// <summary>
        /// Every property is read through InvokeMember, so a missing member or a null Name throws.
        /// The catch logs a warning and leaves the fields filled up to the failing step, with no
        /// columns analysed. Names are upper-cased so that later ordinal comparisons match whatever
        /// casing the universe uses.
        /// </summary>
        public void IniWithBoObject(ref object tableU, ILogger logger, SqlParser sqlParserService, ref DatabaseElement database)
        {
            try
            {
                _strName = tableU.GetType().InvokeMember("Name", System.Reflection.BindingFlags.GetProperty, null, tableU, null).ToString().ToUpper();

                _isAlias = Convert.ToBoolean(tableU.GetType().InvokeMember("IsAlias", System.Reflection.BindingFlags.GetProperty, null, tableU, null));
                _isDerived = Convert.ToBoolean(tableU.GetType().InvokeMember("IsDerived", System.Reflection.BindingFlags.GetProperty, null, tableU, null));

                if (tableU.GetType().InvokeMember("OriginalTable", System.Reflection.BindingFlags.GetProperty, null, tableU, null) != null)
                    _strTableOrigine = tableU.GetType().InvokeMember("OriginalTable", System.Reflection.BindingFlags.GetProperty, null, tableU, null).GetType().InvokeMember("Name", System.Reflection.BindingFlags.GetProperty, null, tableU.GetType().InvokeMember("OriginalTable", System.Reflection.BindingFlags.GetProperty, null, tableU, null), null).ToString().ToUpper();

                foreach (object column in (System.Collections.IEnumerable)tableU.GetType().InvokeMember("Columns", System.Reflection.BindingFlags.GetProperty, null, tableU, null))
                {
                    object columnObject = column;
                    _realColumnList.Add(columnObject.GetType().InvokeMember("Name", System.Reflection.BindingFlags.GetProperty, null, columnObject, null).ToString().ToUpper());
                    // Each column COM object is released as soon as its name is read, which also
                    // forces a full garbage collection for every column.
                    FreeMemory(ref columnObject);
                }

                if (_isDerived)
                {
                    _strSqlOfDerivedTable = Convert.ToString(tableU.GetType().InvokeMember("SqlOfDerivedTable", System.Reflection.BindingFlags.GetProperty, null, tableU, null));

                    // This must run before AnalyseColumns, which reads the dictionaries and the
                    // _strTableOrigine value it fills.
                    AnalyseDerivedTableNew(logger, sqlParserService, ref database);
                }
                AnalyseColumns(logger);
            }
            catch (Exception ex)
            {
                logger.Warn(ex, "Problem during table analyse : " + _strName);
                Console.WriteLine("Problem during table analyse : " + _strName);

            }

        }

        /// <summary>
        /// When the column has physical sources, the table is the second-to-last dot part of the
        /// first one, so "SALESDB.ORDERS.AMOUNT" gives "ORDERS". Otherwise an alias answers with
        /// its original table, and any other table answers with the column's own table. An unknown
        /// column also falls back to _strTableOrigine.
        /// </summary>
        public string GetTableNameOrigin(string colName)
        {
            SAPBIUniversColumns result = _lstColumnsMa.FirstOrDefault(c => String.Compare(c._strColonne, colName.ToUpper(), StringComparison.Ordinal) == 0);
            if (result != null)
            {
                //if a derived column, strTable = newtable

                if (result._strPhysiqueCol.Count != 0)
                {
                    List<string> tmpList = result._strPhysiqueCol.First().Split('.').ToList();

                    return tmpList[tmpList.Count - 2];
                }
                else
                {
                    if (_isAlias)
                        return _strTableOrigine;
                    else
                        return result._strTable;
                }

            }
            else
            {

                return _strTableOrigine;
            }
        }

        /// <summary>
        /// Unlike GetTableNameOrigin, the lookup uses colName exactly as given, without
        /// upper-casing. Only a derived table whose column has physical sources changes the name,
        /// taking the last dot part, so "SALESDB.ORDERS.AMOUNT" gives "AMOUNT". Every other case
        /// returns colName unchanged.
        /// </summary>
        public string GetColNameOrigin(string colName)
        {
            SAPBIUniversColumns result = _lstColumnsMa.FirstOrDefault(c => String.Compare(c._strColonne, colName, StringComparison.Ordinal) == 0);
            if (_isDerived & result != null )
            {

                if (result._strPhysiqueCol.Count != 0)
                {
                    //if a derived column, need to find the column name

                    List<string> tmpList = result._strPhysiqueCol.First().Split('.').ToList();

                    return tmpList[tmpList.Count - 1];
                }



            }
            return colName;
        }
        /// <summary>
        /// Releases the runtime callable wrapper, clears the caller's reference, and blocks on a
        /// full collection and a finalizer run.
        /// </summary>
        private void FreeMemory(ref object obj)
        {
            Marshal.ReleaseComObject(obj);
            obj = null;
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Builds one SAPBIUniversColumns for each name in _realColumnList, so it relies on
        /// IniWithBoObject having filled that list, and also the derived dictionaries when the
        /// table is derived. A failure on one column is logged and skips only that column.
        /// </summary>
        private void AnalyseColumns(ILogger logger)
        {
            Console.WriteLine("____________nouvelle analyse des colonnes _________  ");
            Console.WriteLine("_strName  " + _strName);
            Console.WriteLine("_isDerived " + _isDerived);
            Console.WriteLine("_isAlias  " + _isAlias);
            Console.WriteLine("_strTableOrigine " + _strTableOrigine);
            Console.WriteLine("_strSqlOfDerivedTable  " + _strSqlOfDerivedTable);



            foreach (string col in _realColumnList)
            {
                SAPBIUniversColumns c = new SAPBIUniversColumns();
                string tableName = "";
                string baseName = "";
                string originBaseName = "";
                string originTableName = "";


                try
                {


                    if (_isAlias)
                    {
                        Console.WriteLine("colonne name : " + col);
                        // Splits the original table name into optionally quoted word tokens. The
                        // last token is the table, and the first is kept as base only when there
                        // are exactly two tokens, so "SALES.ORDERS" gives base SALES and table
                        // ORDERS, while a three-part name gets no base.
                        Regex regex1 = new Regex("\\\"?\\w+\\\"?");
                        MatchCollection results1 = regex1.Matches(_strTableOrigine);
                        if (results1.Count != 0)
                        {
                            originTableName = results1[results1.Count - 1].Value;
                            if (results1.Count == 2)
                                originBaseName = results1[results1.Count - 2].Value;
                        }
                        else
                        {
                            originTableName = "";
                        }

                    }

                    // This pattern also accepts parentheses and spaces, so a name such as "ORDERS
                    // (2)" stays a single token.
                    Regex regex = new Regex("\\\"?[\\w\\(\\)\\s]+\\\"?");
                    MatchCollection results = regex.Matches(_strName);
                    if (results.Count != 0)
                    {
                        tableName = results[results.Count - 1].Value;
                        if (results.Count == 2)
                            baseName = results[results.Count - 2].Value;
                    }
                    else
                    {
                        tableName = "";
                    }



                    c._strColonne = col.ToUpper();

                    if (_isDerived)
                    {
                        c._blnIsDerived = _isDerived;

                        if (_isColumnStarModelDico.ContainsKey(c._strColonne))
                            c._isStarModel = _isColumnStarModelDico[c._strColonne];

                        // When the parser reported only "*", the column's source is built from the
                        // first "*" entry by replacing its trailing ".*" with the column, so
                        // "DB.T.*" with AMOUNT gives "DB.T.AMOUNT".
                        if (_columnsDico.Count == 1 & _columnsDico.ContainsKey("*"))
                        {

                            List<string> lstPhysiqueColTampon = new List<string> { Regex.Replace(_columnsDico["*"][0].ToString(), ".\\*", "." + col) };
                            c._strPhysiqueCol = lstPhysiqueColTampon;

                        }
                        else
                            if (_columnsDico.ContainsKey(c._strColonne))
                            c._strPhysiqueCol = _columnsDico[c._strColonne];
                        else if (_columnsDico.ContainsKey(_strTableOrigine + "." + c._strColonne))
                            c._strPhysiqueCol = _columnsDico[_strTableOrigine + "." + c._strColonne];

                    }

                    if (_isAlias)
                    {
                        c._strTable = originTableName.ToUpper();
                        Console.WriteLine("c._strTable : " + c._strTable);
                        c._strBase = originBaseName.ToUpper();
                        Console.WriteLine("c._strBase : " + c._strBase);
                    }
                    else
                    {
                        c._strTable = tableName.ToUpper();
                        c._strBase = baseName.ToUpper();
                    }



                    // Concat reads base.table.column, or table.column when no base was found.
                    c._strConcat = "";
                    if (!String.IsNullOrEmpty(c._strBase))
                        c._strConcat = c._strBase + ".";


                    //Concat is used for find the column in derived table or univers
                    c._strConcat += c._strTable + "." + c._strColonne;


                    _lstColumnsMa.Add(c);
                }
                catch (Exception ex)
                {
                    logger.Warn(ex, "Problem during column analyse : " + col);
                }
            }

        }

        private string ReplaceBusinessObject(string sqlOfDerivedTableTmp)
        {
            //Replace parameter for prompt
            sqlOfDerivedTableTmp = HttpUtility.HtmlDecode(sqlOfDerivedTableTmp);
            sqlOfDerivedTableTmp = sqlOfDerivedTableTmp.ToUpper();

            //////////////////////////////////////////
            // Replace PROMPT to quote
            //////////////////////////////////////////
            MatchCollection results;
            // Balancing groups let the match span nested parentheses. This variant needs a quote
            // just before the final closing parenthesis, and the general form follows it.
            Regex regex = new Regex(@"@PROMPT(?'Open'\()([^\(\)]*(?'Open'\()[^\(\)]*(?'Close'\))[^\(\)]*)*'(?'Close'\))");
            results = regex.Matches(sqlOfDerivedTableTmp);
            foreach (Match matchTmp in results)
            {
                sqlOfDerivedTableTmp = sqlOfDerivedTableTmp.Replace(matchTmp.Value, "' '");
            }

            //////////////////////////////////////////
            // Replace PROMPT to quote
            //////////////////////////////////////////
            regex = new Regex(@"@PROMPT((\s)*(?'Open'\()[^\(\)]*)+((?'Close-Open'\)[^\(\)]*)*\))");
            results = regex.Matches(sqlOfDerivedTableTmp);
            foreach (Match matchTmp in results)
            {
                sqlOfDerivedTableTmp = sqlOfDerivedTableTmp.Replace(matchTmp.Value, "' '");
            }

            //////////////////////////////////////////
            // Replace variable
            //////////////////////////////////////////

            regex = new Regex(@"@VARIABLE((\s)*(?'Open'\()[^\(\)]*)+((?'Close-Open'\)[^\(\)\']*)*'(\s)*\))");
            results = regex.Matches(sqlOfDerivedTableTmp);
            foreach (Match matchTmp in results)
            {
                sqlOfDerivedTableTmp = sqlOfDerivedTableTmp.Replace(matchTmp.Value, "' '");
            }

            regex = new Regex(@"@VARIABLE((\s)*(?'Open'\()[^\(\)]*)+((?'Close-Open'\)[^\(\)]*)*(\s)*\))");
            results = regex.Matches(sqlOfDerivedTableTmp);
            foreach (Match matchTmp in results)
            {
                sqlOfDerivedTableTmp = sqlOfDerivedTableTmp.Replace(matchTmp.Value, "' '");
            }

            // Removes remnants that start with ?', and run through words, quotes, commas, spaces
            // or colons up to a closing parenthesis.
            regex = new Regex(@"\?\'\,[\w\'\,\s\:]*\)");
            results = regex.Matches(sqlOfDerivedTableTmp);
            foreach (Match matchTmp in results)
            {
                sqlOfDerivedTableTmp = sqlOfDerivedTableTmp.Replace(matchTmp.Value, "");
            }

            ///////////////////////////////////////////////
            //Replace table in derived table by real table
            //////////////////////////////////////////////
            regex = new Regex(@"@DERIVEDTABLE((?'Open'\()(?<TABLE>[^\(\)]+)(?'Close'\)))");
            results = regex.Matches(sqlOfDerivedTableTmp);
            foreach (Match matchTmp in results)
            {
                sqlOfDerivedTableTmp = sqlOfDerivedTableTmp.Replace(matchTmp.Value, matchTmp.Groups["TABLE"].ToString().Trim(new char[] { '\"', '\'' }));
            }
            return sqlOfDerivedTableTmp;
        }

        /// <summary>
        /// The foreach casts each parsed element to ColumnElement, so any other element type throws
        /// and is logged by the catch, leaving the dictionary partly built. Each output column name
        /// maps to entries of the form "database.table.column", where the database name comes from
        /// the DatabaseElement passed in.
        /// </summary>
        public void AnalyseDerivedTableNew(ILogger logger, SqlParser sqlParserService, ref DatabaseElement database)
        {

            string sqlOfDerivedTableTmp = ReplaceBusinessObject(_strSqlOfDerivedTable);

            try
            {
                //Analyse sql of the derived table
                List<ICartographyElement> cartoList = sqlParserService.Parsing(sqlOfDerivedTableTmp, database.Technology, database).ToList();
                string dbName;
                string tableName = null;
                string colName;

                dbName = database.Name;

                foreach (ColumnElement item in cartoList)
                {
                    // Keys are the parser's names as returned, while AnalyseColumns looks them up
                    // in upper case.
                    if (!_columnsDico.ContainsKey(item.Name))
                        _columnsDico.Add(item.Name, new List<string>());

                    foreach (ColumnElement c in item.GetSourceElements())
                    {
                        colName = c.Name.ToUpper();

                        // When a source has no table, tableName keeps its previous value, so that
                        // source reuses the last table seen, or yields "DB..COL" if no table has
                        // been seen yet. A table named CONSTANT marks the columns as constant.
                        if (c.TableOrView != null)
                        {
                            if (string.Compare(c.TableOrView.Name, "CONSTANT", StringComparison.Ordinal) == 0)
                                _isConstant = true;

                            tableName = c.TableOrView.Name.ToUpper();
                            _strTableOrigine = tableName;
                        }
                        string sourceString = dbName + "." + tableName + "." + colName;
                        _columnsDico[item.Name].Add(sourceString);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Warn(ex, "Erreur lors de l'analyse de la requête concernant la table dérivée : " + sqlOfDerivedTableTmp);
            }
        }

    }
}

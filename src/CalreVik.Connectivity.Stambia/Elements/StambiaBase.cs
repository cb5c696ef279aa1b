/*
 * Builds cartography elements while a Stambia project is read, and keeps everything for that run
 * in static registries shared by all instances: mappings, schemas, servers, parameters, variables,
 * file columns, files, transformations, treatments and processes. Each instance links tables,
 * columns and files as sources or targets of its `_currentEtlElementBase`. Text is expanded by
 * ReplaceParam, which resolves function markers, then variables, then parameters. Logger must be
 * assigned before any method that logs. Because the state is static,
 * ResetStaticsDataBeforeNewScheldule has to run between projects, or entries from the previous run
 * stay visible.
 */
using CalreVik.BLL.Services.Connectivity.SqlParser;
using CalreVik.Connectivity.Core;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Stambia.Elements.SchemaSubElements;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace CalreVik.Connectivity.Stambia.Elements
{
    public class StambiaBase
    {
        #region "Public Static"

        /// <summary>
        /// Static and null until a caller assigns it. The catch blocks, LinkWithCol, LinkWithFic
        /// and GetSchema all write through it.
        /// </summary>
        public static ILogger Logger;
        public static string ProjectPath;
        public static ISqlParserService SqlParserService;

        public static Dictionary<string, MapAbstract> DicOfMapping = new Dictionary<string, MapAbstract>();
        public static Dictionary<string, Schema> DicOfSchema = new Dictionary<string, Schema>();

        public static Dictionary<string, Server> DicOfServer = new Dictionary<string, Server>();

        public static Dictionary<string, string> DicOfParam = new Dictionary<string, string>();

        public static List<string> CONFIG = new List<string> { "" };

        /// <summary>
        /// Values that ReplaceFunction and ReplaceVariable put in place of their markers. The
        /// default comparer is used, so keys are case-sensitive.
        /// </summary>
        protected static Dictionary<string, string> DicoOfVariable = new Dictionary<string, string>();

        /// <summary>
        /// File columns with their lookup Id and an AlreadyUsed flag. LinkWithColFic sets the flag,
        /// and AddColumnsFileInfileIfNoUsed attaches only the entries still unflagged.
        /// </summary>
        protected static List<ColumnsInFile> _ColumnsInFile = new List<ColumnsInFile>();
        /// <summary>
        /// Keyed by the exact raw file reference that LinkWithFic receives. Its values are also
        /// returned by GetAdditionnalCartographyElement.
        /// </summary>
        protected static Dictionary<string, FileElement> _dicOfFic = new Dictionary<string, FileElement>();
        protected static Dictionary<string, string> _dicOfBdd = new Dictionary<string, string>();
        protected static List<TransformationElement> _transformationParentElement = new List<TransformationElement>();
        protected static Dictionary<string, TransformationElement> _dicTransfoOfIde = new Dictionary<string, TransformationElement>();
        protected static Dictionary<string, TreatmentElement> _dicTreatmentfoOfIde = new Dictionary<string, TreatmentElement>();
        protected static Dictionary<string, Process> _dicOfProess = new Dictionary<string, Process>();

        /// <summary>
        /// LinkWithTbl skips a table when its name, prefixed with "@", is in this list.
        /// </summary>
        protected static List<string> _lstOfTblWarningforIde = new List<string>();
        private static Dictionary<string, string> _dictionnaryOfPreviousPath = new Dictionary<string, string>();

        public static PackageElement PackageElement;
        public static TreatmentElement TreatmentElement;
        public static ProjectElement ProjectElement;

        #endregion

        #region "Protected"

        /// <summary>
        /// Element that receives every link made by the Link methods. It must be set before they
        /// run, or they throw NullReferenceException when they reach it.
        /// </summary>
        protected EtlElementBase _currentEtlElementBase;

        #endregion

        #region Reset data before new scheldule

        /// <summary>
        /// Each collection is replaced with a new instance rather than cleared, so a caller still
        /// holding an old reference keeps the old contents. Logger, SqlParserService,
        /// PackageElement, TreatmentElement and ProjectElement are left as they are.
        /// </summary>
        public static void ResetStaticsDataBeforeNewScheldule()
        {
            ProjectPath = "";

            DicOfMapping = new Dictionary<string, MapAbstract>();
            DicOfSchema = new Dictionary<string, Schema>();

            DicOfServer = new Dictionary<string, Server>();

            DicOfParam = new Dictionary<string, string>();

            CONFIG = new List<string> { "" };

            DicoOfVariable = new Dictionary<string, string>();

            _ColumnsInFile = new List<ColumnsInFile>();
            _dicOfFic = new Dictionary<string, FileElement>();
            _dicOfBdd = new Dictionary<string, string>();
            _dicTransfoOfIde = new Dictionary<string, TransformationElement>();
            _dicTreatmentfoOfIde = new Dictionary<string, TreatmentElement>();
            _dicOfProess = new Dictionary<string, Process>();

            _lstOfTblWarningforIde = new List<string>();
            _dictionnaryOfPreviousPath = new Dictionary<string, string>();
            _transformationParentElement = new List<TransformationElement>();
        }
        #endregion
        /// <summary>
        /// Liste element cartography used for xmlString
        /// </summary>
        public static List<CartographyElementBase> GetAdditionnalCartographyElement()
        {
            // Builds a new list on each call: file elements first, in dictionary enumeration
            // order, then the parent transformations.
            var lstCartMost = new List<CartographyElementBase>();

            lstCartMost.AddRange(_dicOfFic.Values);
            lstCartMost.AddRange(_transformationParentElement);

            return lstCartMost;
        }

        /// <summary>
        /// For each file column that no link has claimed, adds the column to its file and to its
        /// parent's ColumnChild, and adds the parent to the parent's file. AlreadyUsed is not set
        /// here, so a second call walks the same entries again.
        /// </summary>
        public static void AddColumnsFileInfileIfNoUsed()
        {
            foreach (var columnInFile in _ColumnsInFile.Where(c => !c.AlreadyUsed))
            {
                if (columnInFile.Column.File !=null)
                    columnInFile.Column.File.AddElement(columnInFile.Column);

                if(columnInFile.Column.ColumnParent != null)
                {
                    
                    columnInFile.Column.ColumnParent.ColumnChild.Add(columnInFile.Column);
                    if(columnInFile.Column.ColumnParent.File != null)
                        columnInFile.Column.ColumnParent.File.AddElement(columnInFile.Column.ColumnParent);
                }
            }
        }

        /// <summary>
        /// The first process stored under an Id is kept and later ones with that Id are ignored. A
        /// null Id throws ArgumentNullException from the dictionary.
        /// </summary>
        public static void AddProcessInDictonnary(Process process)
        {
            if(!_dicOfProess.ContainsKey(process.Id))
                _dicOfProess.Add(process.Id, process);
        }

        #region "Protected method"

        /// <summary>
        /// Execute les functions qui sont dans la value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected string ReplaceFunction(string value)
        {
            string result = value;

            // Case-insensitive, with a lazy body, so "%x{a}x% and %x{b}x%" gives two matches, a
            // and b, rather than one spanning both.
            string pattern = @"(?i)\%x\{(?<param>.*?)\}x\%";

            string variableKey = string.Empty;
            string variableValue = string.Empty;
            try
            {

                // Matches come from the input value, not from the partly replaced result, so
                // markers inside a substituted value are not expanded again.
                foreach (Match match in Regex.Matches(value, pattern))
                {
                    variableKey = match.Groups["param"].Value;
                    variableValue = string.Empty;
                    if (!string.IsNullOrEmpty(variableKey))
                    {
                        if (DicoOfVariable.ContainsKey(variableKey))
                        {
                            variableValue = DicoOfVariable[variableKey];
                        }
                    }

                    // A key that is missing or maps to an empty value leaves its marker in the
                    // text unchanged.
                    if (!string.IsNullOrEmpty(variableValue))
                    {
                        // Trailing whitespace goes first and trailing semicolons second. For
                        // example, "SELECT 1 ;  " becomes "SELECT 1 ;" and then "SELECT 1 ", which
                        // keeps the space that was before the semicolon.
                        variableValue = variableValue.TrimEnd();
                        variableValue = variableValue.TrimEnd(System.Convert.ToChar(";"));
                        // Replace changes every copy of the marker at once, so a repeated marker
                        // costs later iterations nothing.
                        result = result.Replace(match.Value, variableValue);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Debug($"Stambia : ReplaceVariable for : '{value}' [Message] : {ex.Message}");
            }

            return result;
        }

        /// <summary>
        /// Remplace les variables par sa valeur
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected string ReplaceVariable(string value)
        {
            string result = value;

            // \w+ allows only letters, digits and underscores in the name, so "%{my-var}%" is not
            // matched and stays as written.
            string pattern = @"(?i)\%\{(?<param>\w+)\}\%";

            string variableKey = string.Empty;
            string variableValue = string.Empty;
            try
            {

                foreach (Match match in Regex.Matches(value, pattern))
                {
                    variableKey = match.Groups["param"].Value;
                    variableValue = string.Empty;
                    if (!string.IsNullOrEmpty(variableKey))
                    {
                        if (DicoOfVariable.ContainsKey(variableKey))
                        {
                            variableValue = DicoOfVariable[variableKey];
                        }
                    }

                    if (!string.IsNullOrEmpty(variableValue))
                    {
                        variableValue = variableValue.TrimEnd();
                        variableValue = variableValue.TrimEnd(System.Convert.ToChar(";"));
                        result = result.Replace(match.Value, variableValue);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Debug($"Stambia : ReplaceVariable for : '{value}' [Message] : {ex.Message}");
            }

            return result;
        }

        /// <summary>
        /// Remplace les paramétres par leurs valeurs
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected string ReplaceParam(string value)
        {

            // The order matters: functions, then variables, then parameters. A variable value that
            // contains a parameter marker is still resolved. With variable dir = "${~/root}$/in;"
            // and parameter root = "/data", "%{dir}%" becomes "${~/root}$/in" and then "/data/in".
            string test0 = ReplaceFunction(value);

            string firstValue = ReplaceVariable(test0);

            string result = firstValue;

            // Matches markers of the form ${~/name}$ with a word-character name. Parameter values
            // are inserted untrimmed, unlike variable values.
            string pattern = @"\$\{\~\/(?<param>\w+)\}\$";

            string paramKey = string.Empty;
            string paramValue = string.Empty;
            try
            {

                foreach (Match match in Regex.Matches(firstValue, pattern, RegexOptions.IgnoreCase))
                {
                    paramKey = match.Groups["param"].Value;
                    paramValue = string.Empty;
                    if (DicOfParam.ContainsKey(paramKey))
                    {
                        paramValue = DicOfParam[paramKey];
                    }

                    if (!string.IsNullOrEmpty(paramValue))
                    {
                        result = result.Replace(match.Value, paramValue);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Debug($"Stambia : ReplaceParam for : '{result}' [Message] : {ex.Message}");
            }
            return result;
        }

        protected void LinkWithTbl(string tablename, bool isSource)
        {
                var name = tablename;
                string bdd = string.Empty;
                string schema = string.Empty;
             // The "@" prefix is how table names are written in the warning list.
             var table = "@"+tablename;
                if(_lstOfTblWarningforIde.Contains(table))
                return;

                // Only the first two dot-separated parts are read, and the database name doubles
                // as the schema name. For example, "db.orders" gives bdd "db", schema "db" and
                // table "orders". A name without a dot leaves both bdd and schema empty.
                if (name.Contains("."))
                {
                    bdd = name.Split('.')[0];
                    schema = bdd;
                    name = name.Split('.')[1];
                }

                var tempBdd = new DatabaseElement();
                // The trims run in sequence, one character kind each: "\"[x]\"" becomes "[x]",
                // then "x]", then "x". Unlike LinkWithCol, this method sets no
                // InternalIdentifiant.
                tempBdd.Name = bdd.Trim('"').Trim('[').Trim(']');

                var tempSchema = new SchemaElement();
                tempSchema.Name = schema.Trim('"').Trim('[').Trim(']');
                tempSchema.Database = tempBdd;

                var tempTable = new TableElementBase();
                tempTable.Name = name.Trim('"').Trim('[').Trim(']');
                tempTable.Schema = tempSchema;
                

                if (isSource)
                {
                    _currentEtlElementBase.AddSourceElement(tempTable);
                }
                else
                {
                    _currentEtlElementBase.AddTargetElement(tempTable);
                }
        }

        protected void LinkWithCol(ColumnsInBase colInBase, bool isSource)
        {
            string bdd = string.Empty;
            string schema = string.Empty;
            string table = string.Empty;
            string column = string.Empty;

            var nameParts = new List<string>();
            string fullname = colInBase.FullName;
            // Only the uppercase "DBO." is removed, wherever it appears. For example,
            // "SALES.DBO.ORDERS.ID" becomes "SALES.ORDERS.ID", which splits into three parts.
            if (fullname.Contains("DBO."))
                fullname = fullname.Replace("DBO.","");
            nameParts.AddRange(fullname.Split('.'));

            // Two parts give a table with no database. Three parts reuse the database as the
            // schema. More than four parts match no case and leave every name empty.
            switch (nameParts.Count)
            {
                case 1:
                    column = nameParts[0];
                    break;

                case 2:
                    table = nameParts[0];
                    column = nameParts[1];
                    break;

                case 3:
                    bdd = nameParts[0];

                    schema = bdd;
                    table = nameParts[1];
                    column = nameParts[2];
                    break;

                case 4:
                    bdd = nameParts[0];
                    schema = nameParts[1];
                    table = nameParts[2];
                    column = nameParts[3];
                    break;
            }

            // Catches one-part names and names with more than four parts. Two-part names pass even
            // though bdd is empty.
            if (string.IsNullOrEmpty(table) && string.IsNullOrEmpty(bdd))
            {
                Logger.Warn("La colonne " + colInBase.FullName + " ne peut être rechercher sans information sur sa base et sa table. Vérifier que tous les fichiers de description de modéle de Stambia sont à jour.");
                return;
            }

            var tempBdd = new DatabaseElement() { Technology = colInBase.Technology };
            tempBdd.Name = bdd.Trim('"').Trim('[').Trim(']');
            // Identifiers chain server, database, technology and the trimmed names. For server
            // "srv" and the three parts SALES, ORDERS and ID, the column becomes
            // "srv.SALES(T).SALES.ORDERS.ID", where T is the Technology value.
            tempBdd.InternalIdentifiant = colInBase.ServerName + "." + tempBdd.Name + $"({tempBdd.Technology})";

            var tempSchema = new SchemaElement();
            tempSchema.Name = schema.Trim('"').Trim('[').Trim(']');
            tempSchema.Database = tempBdd;
            tempSchema.InternalIdentifiant = colInBase.ServerName + "." + tempBdd.Name + $"({tempBdd.Technology})" + "." + tempSchema.Name;

            var tempTable = new TableElementBase();
            tempTable.Name = table.Trim('"').Trim('[').Trim(']');
            tempTable.Schema = tempSchema;
            tempTable.InternalIdentifiant = colInBase.ServerName + "." + tempBdd.Name + $"({tempBdd.Technology})" + "." + tempSchema.Name + "." + tempTable.Name;

            var tempCol = new ColumnElement();
            tempCol.Name = column.Trim('"').Trim('[').Trim(']');
            tempCol.TableName = table.Trim('"').Trim('[').Trim(']');
            tempCol.TableOrView = tempTable;
            tempCol.InternalIdentifiant = colInBase.ServerName + "." + tempBdd.Name + $"({tempBdd.Technology})" + "." + tempSchema.Name + "." + tempTable.Name + "." + tempCol.Name;

            if (!string.IsNullOrEmpty(colInBase.ProviderComment))
            {
                // The comment is appended with "; " on every call, so linking several columns
                // accumulates their comments.
                _currentEtlElementBase.Description += colInBase.ProviderComment + "; ";
            }

            if (isSource)
            {
                _currentEtlElementBase.AddSourceElement(tempCol);
            }
            else
            {
                _currentEtlElementBase.AddTargetElement(tempCol);
            }
        }

        protected void LinkWithColFic(string ColBrute, bool isSource)
        {
            // The first entry with an exactly matching Id is used. An unknown Id links nothing and
            // logs nothing.
            var columntemp = _ColumnsInFile.FirstOrDefault(c => c.Id == ColBrute);
            if(columntemp != null)
            {
                var tempCol  = columntemp.Column;
                if (isSource)
                {
                    _currentEtlElementBase.AddSourceElement(tempCol);
                }
                else
                {
                    _currentEtlElementBase.AddTargetElement(tempCol);
                }

                // Marks the column as used so that AddColumnsFileInfileIfNoUsed does not attach it
                // a second time.
                columntemp.AlreadyUsed = true;
                
                if(tempCol.ColumnParent != null)
                {
                    // Also flags the entry holding the parent column, so the parent is skipped by
                    // AddColumnsFileInfileIfNoUsed as well.
                    var parentCol = _ColumnsInFile.FirstOrDefault(c=> c.Column == tempCol.ColumnParent);
                    if (parentCol != null)
                    {
                        parentCol.AlreadyUsed = true;
                    }
                }
            }
        }   

        protected void LinkWithFic(string FicBrute, bool isSource)
        {
            FileElement file;
            // The lookup needs the exact key. When no file matches, a warning is logged and
            // nothing is linked.
            if (_dicOfFic.ContainsKey(FicBrute))
            {
                file = _dicOfFic[FicBrute];

                if (isSource)
                {
                    _currentEtlElementBase.AddSourceElement(file);
                }
                else
                {
                    _currentEtlElementBase.AddTargetElement(file);
                }

                return;
            }
            else
            {
                string message = $"Le fichier {FicBrute} n'a pas été trouvé dans le référentiel.";
                Logger.Warn(message);
            }
        }

        #endregion

        #region "Get data "

        protected  Schema GetSchema(string uidfile,string uid)
        {
            // uidfile is first tried as a schema id. Failing that, it is tried as a server id, and
            // that server is searched for a node by schema uid, then by table uid.
            if (DicOfSchema.ContainsKey(uidfile))
            {
                StambiaBase.Logger.Trace("Found schema " + uidfile + " ");
                return DicOfSchema[uidfile];
            }
            else
            {
                if (DicOfServer.ContainsKey(uidfile))
                {
                    Server server = DicOfServer[uidfile];

                    StambiaBase.Logger.Trace("Server is " + server.Name + " ");

                    Node node = server.GetSchemaBySchemaUidInServer(uid);

                    if(node == null)
                        node = server.GetSchemaByTableUidInServer(uid);

                    if (node != null)
                    {
                        // The node's Id is mapped back to a registered schema. If no schema has
                        // that Id, the method falls through to the warning and returns null.
                        string idSchema = node.Id;
                        if (DicOfSchema.ContainsKey(idSchema))
                        {
                            StambiaBase.Logger.Trace("Found schema " + idSchema + " ");
                            return DicOfSchema[idSchema];
                        }
                    }
                }
            }

            StambiaBase.Logger.Warn("The element with id " + uid + " was not found in the file " + uidfile);
            return null;
        }

        #endregion
    }
}

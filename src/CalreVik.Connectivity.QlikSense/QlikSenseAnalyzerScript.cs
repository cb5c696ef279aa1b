/*
 * Extracts the field list of a Qlik app's load script with regular expressions, then links each
 * field to source database columns. The script is split on "LIB CONNECT TO", and each block's
 * leading connection name is looked up by Name in the list passed to the constructor. LOAD
 * statements give field names. SELECT statements go to SqlParserService, whose column results are
 * assigned to those fields by position. When a LOAD reads FROM a bracketed file, that file's XML
 * CreatorDoc text is opened as another app uid, and its STORE ... INTO statement for the same file
 * is searched, so one analysis can open a second app.
 */
using CalreVik.BLL.Services.Connectivity.SqlParser;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.QlikSense.Model;
using Qlik.Engine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Field = CalreVik.Connectivity.QlikSense.Model.Field;

namespace CalreVik.Connectivity.QlikSense
{
    public class QlikSenseAnalyzerScript
    {
        /// <summary>
        /// Looked up by Name against the connection name parsed from each LIB CONNECT TO block; no
        /// match gives a null connection and no column linking.
        /// </summary>
        private List<CalreVik.Connectivity.QlikSense.Model.Connection> _connections;
        IQcsLocation _location;

        public QlikSenseAnalyzerScript(IQcsLocation location, List<CalreVik.Connectivity.QlikSense.Model.Connection> connections)
        {
            _location = location;
            _connections = connections;
        }

        /// <summary>
        /// GetFields runs inside the using because AnalyzeLoadSection may call
        /// GetIncludeFileContent on this same app before it is disposed.
        /// </summary>
        public List<Field> AnalyzeScript(string uid)
        {
            using (IApp app = _location.App(uid))
            {
                string script = app.GetScript();
                return GetFields(script, app);
            }
        }

        /// <summary>
        /// Opens the app named by uid and returns the fields of the table that its script stores
        /// into fileName.
        /// </summary>
        public List<Field> AnalyzeScriptQvd(string uid, string fileName)
        {
            using (IApp app = _location.App(uid))
            {
                string script = app.GetScript();
                return GetFieldsInQvd(script, fileName);
            }
        }

        private List<Field> GetFieldsInQvd(string script, string filename)
        {
            List<Field> fields = new List<Field> { };

            string nameTableInFile = string.Empty;
            // The FileName capture keeps its brackets, and so does the FROM capture that supplies
            // filename, so both sides compare alike. When several STORE statements name the file,
            // the last one wins.
            Regex regexSql = new Regex(@"STORE\s*(?<tableName>.*)\s*INTO\S*(?<FileName>.*\])");
            foreach (Match matchSqlValue in regexSql.Matches(script))
            {
                if (matchSqlValue.Groups["FileName"].Value.Trim() == filename)
                {
                    nameTableInFile = matchSqlValue.Groups["tableName"].Value.Trim();
                }
            }
            foreach (string file in script.Split("LIB CONNECT TO"))
            {
                // Expects a quoted 'prefix:name'; form: for "'lib:Sales';" the connection name is
                // "Sales".
                Regex regexConnectionName = new Regex(@"^'\w*:(?<connectionName>.*)';");
                if (regexConnectionName.IsMatch(file.Trim()))
                {
                    string connectionName = regexConnectionName.Match(file.Trim()).Groups["connectionName"].Value;
                    CalreVik.Connectivity.QlikSense.Model.Connection currentConnection = _connections.FirstOrDefault(c => c.Name == connectionName);
                    // Captures a LOAD list up to its first semicolon, then a bracketed label and a
                    // SELECT statement up to its semicolon.
                    Regex regexValueInTable = new Regex(@"(LOAD)(?<LoadValue>\s*([^;]*));\s*\[(?<tableName>.*)\]:\s*(?<selectValue>(SELECT)\s*([^;]*);)");
                    foreach (Match regexValue in regexValueInTable.Matches(file))
                    {
                        string tableName = regexValue.Groups["tableName"].Value;
                        if (tableName != null && tableName == nameTableInFile)
                        {
                            fields.AddRange(AnalyzeLoadSectionInQvd(regexValue.Groups["LoadValue"].Value, tableName));
                            // The whole accumulated list is passed, so parsed columns are assigned
                            // by position starting from the first field found so far.
                            if (fields.Count > 0)
                            {
                               
                                AnalyzeSelectSection(regexValue.Groups["selectValue"].Value, currentConnection, fields);
                            }
                        }
                    }
                }
            }
            return fields;
        }

        private List<Field> GetFields(string script, IApp app)
        {
            List<Field> fields = new List<Field> { };
            foreach (string file in script.Split("LIB CONNECT TO"))
            {
                Regex regexConnectionName = new Regex(@"^\[.*\]");
                if (regexConnectionName.IsMatch(file.Trim()))
                {
                    // For a block starting "[Sales DB];" the match is "[Sales DB]" and the
                    // connection name becomes "Sales DB".
                    string connectionName = regexConnectionName.Match(file.Trim()).ToString().TrimStart('[').TrimEnd(']');
                    CalreVik.Connectivity.QlikSense.Model.Connection currentConnection = _connections.FirstOrDefault(c => c.Name == connectionName);
                    // The repeated Value group keeps every LOAD or SELECT statement after a label
                    // as a separate capture, in script order.
                    Regex regexValueInTable = new Regex(@"\[(?<tableName>.*)\]:(?<Value>\s*(LOAD|SELECT)\s*([^;]*);)+");
                    foreach (Match regexValue in regexValueInTable.Matches(file))
                    {
                        string tableName = regexValue.Groups["tableName"].Value;
                        // Reset for each labelled table, so a SELECT only links columns to the
                        // fields of a LOAD in the same match; a SELECT with no fields before it is
                        // skipped.
                        List<Field> loadFields = new List<Field> { };

                        if (regexValue.Groups["Value"].Captures.Any())
                        {
                            foreach (var value in regexValue.Groups["Value"].Captures)
                            {
                                string currentValue = ((System.Text.RegularExpressions.Capture)value).Value.Trim();

                                if (currentValue.StartsWith("LOAD"))
                                {
                                    loadFields = AnalyzeLoadSection(currentValue.Replace("LOAD", ""), tableName, app);
                                    fields.AddRange(loadFields);
                                }

                                else if (currentValue.StartsWith("SELECT") && loadFields.Count > 0)
                                {
                                    AnalyzeSelectSection(currentValue, currentConnection, loadFields);
                                }
                            }
                        }
                    }
                }
            }
            return fields;
        }

        private List<Field> AnalyzeLoadSection(string script, string tableName, IApp app)
        {
            List<Field> fields = new List<Field> { };
            // A LOAD reading FROM a bracketed file is resolved through the app that stored it
            // rather than parsed for names.
            Regex regexInclude = new Regex("FROM\\s*(?<fromInstruction>\\[.*\\])");
            if (regexInclude.IsMatch(script))
            {
                string fileName = regexInclude.Match(script).Groups["fromInstruction"].Value;
                string fileContent = app.GetIncludeFileContent(fileName);
                if (fileContent != null)
                {
                    XmlDocument document = new XmlDocument();
                    // XmlDocument.Load throws on malformed content, and nothing here catches it.
                    document.Load(new StringReader(fileContent));
                    XmlNode node = document.SelectSingleNode("//CreatorDoc");
                    if (node != null)
                    {
                        // The CreatorDoc text is used as an app uid; the fields found there are
                        // relabelled with this LOAD's table name.
                        fields = AnalyzeScriptQvd(node.InnerText, fileName);
                        fields.ForEach(f => f.TableName = tableName);
                    }
                }
            }
            else
            {
                // Each bracketed name with an optional AS [alias] ends at a comma or semicolon,
                // and the alias wins when present: "[Order Id] AS [OrderId]," yields "OrderId". Id
                // is not set in this branch.
                Regex regexSql = new Regex(@"(\[(?<name>(\w|\s)*)\])(\s*AS\s\[(?<alias>[^\]]*)\])*(,|;)");
                if (regexSql.IsMatch(script))
                {
                    foreach (Match matchSqlValue in regexSql.Matches(script))
                    {
                        string currentAlias = string.IsNullOrEmpty(matchSqlValue.Groups["alias"].Value) ? matchSqlValue.Groups["name"].Value : matchSqlValue.Groups["alias"].Value;
                        fields.Add(new Field { Name = currentAlias, TableName = tableName });
                    }
                }
                else
                {
                    // Fallback for unbracketed lists: "a, b as c" yields "a" then "c", with Id set
                    // to the position. The match is case-sensitive and needs whitespace around
                    // "as".
                    string[] splitfields = script.Split(',');
                    for (int i = 0; i < splitfields.Length; i++)
                    {
                        string alias = string.Empty;
                        Regex regex = new Regex(@"\sas\s(?<alias>.*)");
                        if (regex.IsMatch(splitfields[i].Trim()))
                        {
                            alias = regex.Match(splitfields[i]).Groups["alias"].Value;
                        }
                        else
                        { 
                            alias = splitfields[i].Trim(); 
                        }
                        fields.Add(new Field { Id = i, Name = alias, TableName = tableName });
                    }
                }
            }

            return fields;
        }

        /// <summary>
        /// Uses the same comma-split rule as the fallback in AnalyzeLoadSection, applied to the
        /// LOAD list that precedes a QVD's SELECT.
        /// </summary>
        private List<Field> AnalyzeLoadSectionInQvd(string script, string tableName)
        {
            List<Field> fields = new List<Field> { };
            string[] splitfields = script.Split(',');
            for (int i = 0; i < splitfields.Length; i++)
            {
                string alias = string.Empty;
                Regex regex = new Regex(@"\sas\s(?<alias>.*)");
                if (regex.IsMatch(splitfields[i].Trim()))
                {
                    alias = regex.Match(splitfields[i]).Groups["alias"].Value;
                }
                else
                {
                    alias = splitfields[i].Trim();
                }
                fields.Add(new Field { Id = i, Name = alias, TableName = tableName });
            }
            return fields;
        }

        private void AnalyzeSelectSection(string script, CalreVik.Connectivity.QlikSense.Model.Connection connection, List<Field> fields)
        {
            // Without a matching connection, fields keep no source columns.
            if (connection == null) return;
            string datasourceID = connection.DatasourceID;
            var dbElem = new DatabaseElement { Name = GetNameInConnectStatement(connection.ConnectStatement), Technology = GetMetaTechnology(datasourceID) };
            var resultCartographyElementsSqlParsing = new SqlParserService().Parsing(script, datasourceID, dbElem);
            GetColumnElement(resultCartographyElementsSqlParsing, fields);
        }

        /// <summary>
        /// Pairs the nth ColumnElement of the parser output with fields[n]. For parser output
        /// Table, Col(a), Col(b) and two fields, field 0 gets a's source columns and field 1 gets
        /// b's. Column elements beyond the field count are counted but dropped.
        /// </summary>
        private void GetColumnElement(IEnumerable<ICartographyElement> resultCartographyElementsSqlParsing, List<Field> fields)
        {
            int i = 0;
            foreach (var elem in resultCartographyElementsSqlParsing)
            {
                if (elem is ColumnElement colElem)
                {
                    foreach (var element in colElem.GetSourceElements())
                    {
                        // Only source elements that are themselves ColumnElements are kept.
                        if (element is ColumnElement sourceRep && fields.Count > i)
                        {
                            fields[i].Columns.Add(sourceRep);
                        }
                    }
                    i++;
                }
            }
        }

        private string GetNameInConnectStatement(string connectStatement)
        {
            // For "server=x;database=Sales;" this returns "Sales". The match is case-sensitive,
            // the name allows only word characters and spaces, and with no match the result is
            // empty.
            Regex regexConnectionString = new Regex(@"database=(?<name>(\w|\s)*);");
            if (regexConnectionString.IsMatch(connectStatement))
            {
                return regexConnectionString.Match(connectStatement).Groups["name"].Value;
            }
            return string.Empty;
        }

        private string GetMetaTechnology(string technology)
        {
            // Both mssql and azure_sql report as "Sql Server"; other datasource ids pass through
            // unchanged.
            if (technology == "mssql" || technology == "azure_sql")
            {
                return "Sql Server";
            }
            return technology;
        }
    }
}

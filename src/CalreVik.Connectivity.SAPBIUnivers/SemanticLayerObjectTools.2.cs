/*
 * Builds SemanticLayerObjectElement records from late-bound SAP BI universe objects and
 * conditions, reading each property by name at run time. GetSemanticLayerObject fills the
 * descriptive fields, then finds table.column references in the SELECT and WHERE formulas,
 * resolving aliases and derived tables through the SAPBIUniversTable list before attaching
 * ColumnElement entries. LinkBetweenSemanticLayerObject then joins objects that embed @SELECT or
 * @WHERE references, and it can only find targets already in the semantic layer's object list. The
 * caller's DatabaseElement is passed by reference and its Name may be overwritten during column
 * extraction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Web;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;



namespace CalreVik.Connectivity.SAPBIUnivers
{
        /// <summary>
        /// Has no fields, so one instance can serve any number of universes and objects.
        /// </summary>
        public class SemanticLayerObjectTools
        {

            public SemanticLayerObjectTools()
            {
            }

            /// <summary>
            /// Reads obj and its owning class classe through late binding. When both tables and
            /// database are given, it scans the formulas for table.column references and adds a
            /// ColumnElement for each match. root becomes Directory and parentUid prefixes
            /// InternalIdentifiant. Exceptions are caught, so the element is returned with whatever
            /// was set before a failure.
            /// </summary>
            public SemanticLayerObjectElement GetSemanticLayerObject(object classe, object obj, string root, ref List<SAPBIUniversTable> tables, ref DatabaseElement database, string parentUid)
            {
                var semanticLayerObject = new SemanticLayerObjectElement();

                try
                {
                    var t = default(SemanticLayerObjectElement);

                    t = semanticLayerObject;

                    // Only the name is HTML-decoded; description and formulas are stored as read.
                    // A member that LateGet cannot resolve throws and lands in the outer catch.
                    t.Name = HttpUtility.HtmlDecode(Conversions.ToString(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(obj, null, "Name", new object[] {}, null, null, null))));
                    t.ProviderComment = Conversions.ToString(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(obj, null, "Description", new object[] {}, null, null, null)));
                    // Qualification must be set before InternalIdentifiant is built below, because
                    // it is part of that key.
                    t.Qualification = GetQualification(Conversions.ToString(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(obj, null, "Qualification", new object[] {}, null, null, null))));
                    t.TypeObject = GetTypeB(Conversions.ToString(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(obj, null, "Type", new object[] {}, null, null, null))));
                    t.Aggregate = GetAggregateFunction(Conversions.ToString(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(obj, null, "AggregateFunction", new object[] {}, null, null, null))));
                    t.Visible = Conversions.ToBoolean(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(obj, null, "Show", new object[] {}, null, null, null)));
                    t.Uid = Conversions.ToString(NewLateBinding.LateGet(obj, null, "ID", new object[] {}, null, null, null));
                    t.FormuleSelect = Conversions.ToString(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(obj, null, "Select", new object[] {}, null, null, null)));
                    t.FormuleWhere = Conversions.ToString(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(obj, null, "Where", new object[] {}, null, null, null)));
                    t.Directory = root;
                    t.DirectoryDescription = Conversions.ToString(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(classe, null, "Description", new object[] {}, null, null, null)));
                    t.DirectoryVisible = Conversions.ToBoolean(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(classe, null, "Show", new object[] {}, null, null, null)));
                    // The root class name stored here is what LinkBetweenSemanticLayerObject
                    // compares with the directory part of an @SELECT or @WHERE reference.
                    t.LastDirectory = Conversions.ToString(RuntimeHelpers.GetObjectValue((NewLateBinding.LateGet(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(obj, null, "RootClass", new object[] {}, null, null, null)), null, "Name", new object[] {}, null, null, null))));
                    t.Technology = "SAP BI";
                    // Example: parentUid "U1", ID "42" and qualification "Dimension" give
                    // "U1.42(Dimension)".
                    t.InternalIdentifiant = parentUid + "." + t.Uid + "(" + t.Qualification + ")";
                    semanticLayerObject = t;

                    // Column extraction needs both the alias list and the target database; without
                    // either the element keeps only its descriptive fields.
                    if (tables != null & database != null)
                    {
                        try
                        {
                            // When the object declares tables, each one narrows the search to
                            // references of that table; with none, the else branch accepts any
                            // qualified reference.
                            if (Operators.ConditionalCompareObjectNotEqual(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(obj, null, "tables", new object[] {}, null, null, null)), null, "count", new object[] {}, null, null, null)), 0, false))
                            {
                                string strRegexTable;
                                // Splits a table name from its right end: "DB.dbo.ORDERS" gives
                                // database DB, schemaOrDatabase dbo and table ORDERS; "dbo.ORDERS"
                                // gives only schemaOrDatabase and table; "ORDERS" gives only
                                // table.
                                strRegexTable = @"(((?<database>\[?\w+\]?)\.)?(?<schemaOrDatabase>\[?\w+\]?)\.)?\[?(?<table>\[?\w+\]?)\]?$";
                                foreach (object tableItem in (IEnumerable)NewLateBinding.LateGet(obj, null, "tables", new object[] {}, null, null, null))
                                {
                                    object currentTable = RuntimeHelpers.GetObjectValue(tableItem);
                                    string name1 = Conversions.ToString(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(currentTable, null, "Name", new object[] {}, null, null, null)));
                                    // Matches de la table format : Database.Schema.Table, Schema.Table ou Table
                                    Match m = Regex.Match(name1, strRegexTable, RegexOptions.IgnoreCase);
                                    // Parts absent from the table name stay as the \w+ pattern, so
                                    // in the select pattern built below they match any identifier.
                                    string strDatabaseInTable = "\\w+";
                                    string strSchemaOrDatabaseInTable = "\\w+";
                                    string strTableInTable = "\\w+";
                                    if (m.Success)
                                    {
                                        if (m.Groups["database"].Success)
                                            strDatabaseInTable = m.Groups["database"].Value;
                                        if (m.Groups["schemaOrDatabase"].Success)
                                            strSchemaOrDatabaseInTable = m.Groups["schemaOrDatabase"].Value;
                                        if (m.Groups["table"].Success)
                                            strTableInTable = m.Groups["table"].Value;
                                    }

                                    // The table's own parts are inserted into the pattern, so only
                                    // references to this table match. For table ORDERS with no
                                    // prefix, "SUM(ORDERS.AMOUNT)" matches with column AMOUNT, and
                                    // "X.dbo.ORDERS.AMOUNT" also fills the database and
                                    // schemaOrDatabase groups.
                                    string strRegexSelect = @"(((?<database>\[?" + strDatabaseInTable + @"\]?)\.)?(?<schemaOrDatabase>\[?" + strSchemaOrDatabaseInTable + @"\]?)\.)?\[?" + strTableInTable + @"\]?\.(?<column>\[?\w+\]?)";
                                    Match ms = Regex.Match(semanticLayerObject.FormuleSelect, strRegexSelect, RegexOptions.IgnoreCase);
                                    string columnName = string.Empty;
                                    // Resolves an alias or derived table to its source name; the
                                    // result may still carry a schema prefix, which the loop
                                    // splits off.
                                    string physicalTableName = GetPhysicalTableName(strTableInTable, ref tables);
                                    // This table is only used by the WHERE loop when the SELECT
                                    // formula has no match, since each SELECT match replaces o.
                                    TableElement o = CreateObjectTableElement(strTableInTable, ref tables);
                                    // One schema, named after the database unless the database
                                    // lists schemata, is shared by every column built for this
                                    // table entry. Its Database is a separate copy of Name,
                                    // Technology and User, so later changes to database.Name do
                                    // not reach it.
                                    SchemaElement schema = CreateObjectSchemaElement(database.Name);
                                    DatabaseElement db = new DatabaseElement();
                                    db.Name = database.Name;
                                    db.Technology = database.Technology;
                                    db.User = database.User;
                                    if (database.Schemata.Any())
                                        schema.Name = database.Schemata[0].Name;
                                    schema.Database = db;
                                    var strDatabaseInSelect = string.Empty;
                                    var strSchemaOrDatabase = string.Empty;
                                    while (ms.Success)
                                    {
                                        columnName = ms.Groups["column"].Value;
                                        if (ms.Groups["database"].Success)
                                        {
                                            strDatabaseInSelect = ms.Groups["database"].Value;
                                            // This writes into the caller's DatabaseElement, so
                                            // later tables and later objects handed the same
                                            // reference see the new name.
                                            database.Name = strDatabaseInSelect;
                                        }

                                        if (ms.Groups["schemaOrDatabase"].Success)
                                        {
                                            strSchemaOrDatabase = ms.Groups["schemaOrDatabase"].Value;
                                            schema.Name = strSchemaOrDatabase;
                                            // A two-part prefix such as dbo.ORDERS.AMOUNT fills
                                            // only schemaOrDatabase, which then also names the
                                            // database if it has no name yet.
                                            if (string.IsNullOrEmpty(database.Name))
                                                database.Name = strSchemaOrDatabase;
                                        }

                                        // Example: a physical name "dbo.ORDERS" sets the schema to
                                        // "dbo" and the table name to "ORDERS"; the dot is gone
                                        // afterwards, so this split happens at most once per table
                                        // entry.
                                        if ((physicalTableName.Contains(".")))
                                        {
                                            var splitName = physicalTableName.Split('.').ToList();
                                            schema.Name = splitName[splitName.Count - 2];
                                            physicalTableName = splitName[splitName.Count - 1];
                                        }

                                        o = new TableElement();
                                        o.Name = physicalTableName;
                                        o.Schema = schema;
                                        ColumnElement column = CreateColumnElement(columnName);
                                        column.TableOrView = o;
                                        semanticLayerObject.AddElement(column);
                                        ms = ms.NextMatch();
                                    }

                                    // The WHERE formula is searched without IgnoreCase, and its
                                    // columns attach to the last table built above; qualifiers
                                    // read here do not change the schema.
                                    ms = Regex.Match(semanticLayerObject.FormuleWhere, strRegexSelect);
                                    while (ms.Success)
                                    {
                                        columnName = ms.Groups["column"].Value;
                                        if (ms.Groups["database"].Success)
                                            strDatabaseInSelect = ms.Groups["database"].Value;
                                        if (ms.Groups["schemaOrDatabase"].Success)
                                            strSchemaOrDatabase = ms.Groups["schemaOrDatabase"].Value;
                                        o.Schema = schema;
                                        ColumnElement column = CreateColumnElement(columnName);
                                        column.TableOrView = o;
                                        semanticLayerObject.AddElement(column);
                                        ms = ms.NextMatch();
                                    }
                                }
                            }
                            else
                            {
                                // Here the table group is required, so every match names a table
                                // and o is always assigned before the loops below use it.
                                string strRegexSelect = @"(((?<database>\[?\w+\]?)\.)?(?<schemaOrDatabase>\[?\w+\]?)\.)?(?<table>\[?\w+\]?)\.(?<column>\[?\w+\]?)";
                                Match ms = Regex.Match(semanticLayerObject.FormuleSelect, strRegexSelect, RegexOptions.IgnoreCase);
                                string columnName = string.Empty;
                                TableElement o = default;
                                // Same schema setup as in the per-table branch.
                                SchemaElement schema = CreateObjectSchemaElement(database.Name);
                                DatabaseElement db = new DatabaseElement();
                                db.Name = database.Name;
                                db.Technology = database.Technology;
                                db.User = database.User;
                                if (database.Schemata.Any())
                                    schema.Name = database.Schemata[0].Name;
                                schema.Database = db;
                                var strDatabaseInSelect = string.Empty;
                                var strSchemaOrDatabase = string.Empty;

                                while (ms.Success)
                                {
                                    columnName = ms.Groups["column"].Value;
                                    if (ms.Groups["table"].Success)
                                    {
                                        // The captured name goes through the alias list, so a
                                        // reference through an alias is recorded under its source
                                        // table.
                                        o = CreateObjectTableElement(ms.Groups["table"].Value, ref tables);
                                    }

                                    if (ms.Groups["database"].Success)
                                        strDatabaseInSelect = ms.Groups["database"].Value;
                                    if (ms.Groups["schemaOrDatabase"].Success)
                                        strSchemaOrDatabase = ms.Groups["schemaOrDatabase"].Value;
                                    // In the SELECT loop every table gets the shared schema, even
                                    // when the reference carries its own qualifiers.
                                    o.Schema = schema;
                                    ColumnElement column = CreateColumnElement(columnName);
                                    column.TableOrView = o;
                                    semanticLayerObject.AddElement(column);
                                    ms = ms.NextMatch();
                                }

                                ms = Regex.Match(semanticLayerObject.FormuleWhere, strRegexSelect);
                                while (ms.Success)
                                {
                                    columnName = ms.Groups["column"].Value;
                                    if (ms.Groups["table"].Success)
                                    {
                                        o = CreateObjectTableElement(ms.Groups["table"].Value, ref tables);
                                    }

                                    if (ms.Groups["database"].Success)
                                        strDatabaseInSelect = ms.Groups["database"].Value;
                                    if (ms.Groups["schemaOrDatabase"].Success)
                                        strSchemaOrDatabase = ms.Groups["schemaOrDatabase"].Value;
                                    // In the WHERE loop only unqualified references get the shared
                                    // schema; a qualified one keeps the schema its new
                                    // TableElement starts with.
                                    if (!ms.Groups["schemaOrDatabase"].Success & !ms.Groups["database"].Success)
                                        o.Schema = schema;
                                    ColumnElement column = CreateColumnElement(columnName);
                                    column.TableOrView = o;
                                    semanticLayerObject.AddElement(column);
                                    ms = ms.NextMatch();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Errors during extraction stop here, so columns added before the
                            // failure and all descriptive fields stay on the element.
                            string LastErrorMassage = ex.Message;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors while reading properties end here; the element is still returned with
                    // the fields set so far.
                    string LastErrorMassage = ex.Message;
                    string ErrorMessageToDisplay = "toto";
                    ErrorMessageToDisplay = ErrorMessageToDisplay + ex.Message;
                }

                return semanticLayerObject;
            }

            public void LinkBetweenSemanticLayerObject(ref SemanticLayerObjectElement semanticLayerObject, ref SemanticLayerElement semanticLayer)
            {
                // The directory is everything up to the first backslash and the object name is the
                // rest up to the first ")" outside a bracket pair of its own.
                var regex = new Regex(@"(?i)@(SELECT|WHERE)\((?<directory>[^\\]*)\\(?<objectName>(?:[\w\s\-\*\.\+\?\^\[\]\|\{\}\\\/\'\""=`<>]|\([^()]*\))*?)\)");
                MatchCollection ms;
                string formule = semanticLayerObject.FormuleSelect + " " + semanticLayerObject.FormuleWhere;
                // "\r\n" is replaced before "\n" so a Windows line break becomes one space, not a
                // leftover carriage return followed by a space.
                formule = formule.Replace("\r\n", " ");
                formule = formule.Replace("\n", " ");
                formule = formule.Replace("\t", " ");
                // Upper-casing makes the Contains test below case-insensitive and leaves the
                // captured names in upper case, hence the case-insensitive lookup. Example:
                // "@Select(Customer\Name)" becomes "@SELECT(CUSTOMER\NAME)", giving directory
                // CUSTOMER and objectName NAME.
                formule = formule.ToUpper();
                var links = new List<string>();
                if ((formule.Contains("@SELECT(")) | (formule.Contains("@WHERE(")))
                {
                    ms = regex.Matches(formule);
                    foreach (Match match in ms)
                    {
                        var objectName = string.Empty;
                        var directory = string.Empty;
                        if (match.Groups["directory"].Success)
                            directory = match.Groups["directory"].Value;
                        if (match.Groups["objectName"].Success)
                            objectName = match.Groups["objectName"].Value;

                        // The object\directory key makes each distinct reference add its targets
                        // once, however often it appears in the formulas.
                        if ((!(links.Contains(objectName + "\\" + directory))))
                        {
                            // Every object with that name and root class is added; an empty list
                            // is passed when none match.
                            var query = semanticLayer.SemanticLayerObjects.Where(slo => slo.Name.Equals(objectName, StringComparison.OrdinalIgnoreCase) & slo.LastDirectory.Equals(directory, StringComparison.OrdinalIgnoreCase)).ToList();
                            semanticLayerObject.AddElements(query);
                            links.Add(objectName + "\\" + directory);
                        }
                    }
                }
            }

            private SchemaElement CreateObjectSchemaElement(string name)
            {
                SchemaElement schema = new SchemaElement();
                schema.Name = name;
                return schema;
            }

            /// <summary>
            /// Names the table after the physical name GetPhysicalTableName resolves; Schema is
            /// left for the caller to set.
            /// </summary>
            private TableElement CreateObjectTableElement(string name, ref List<SAPBIUniversTable> tables)
            {
                TableElement table = new TableElement();
                table.Name = GetPhysicalTableName(name, ref tables);
                return table;
            }

            /// <summary>
            /// Looks the name up by origin or by name, comparing each stored value exactly with the
            /// upper-cased name; the first entry in list order wins. A plain table returns its own
            /// name, an alias or derived table its origin, and an unlisted name comes back
            /// unchanged. Example: an entry named "O" with origin "ORDERS" maps "o" to "ORDERS".
            /// tables must not be null, since FirstOrDefault throws on a null source.
            /// </summary>
            private string GetPhysicalTableName(string name, ref List<SAPBIUniversTable> tables)
            {
                var physicalTableName = name;
                SAPBIUniversTable tabTmp = tables.FirstOrDefault(t => t._strTableOrigine == name.ToUpper() || t._strName == name.ToUpper());
                physicalTableName = name;
                if (tabTmp != null)
                    if (!tabTmp._isAlias & !tabTmp._isDerived)
                        physicalTableName = tabTmp._strName;
                    else
                        physicalTableName = tabTmp._strTableOrigine;

                return physicalTableName;
            }

            private ColumnElement CreateColumnElement(string columnName)
            {
                ColumnElement column = new ColumnElement();
                column.Name = columnName;
                return column;
            }

            /// <summary>
            /// Like GetSemanticLayerObject but for a predefined condition: qualification is fixed
            /// to "Condition", the type comes from FilterType, no SELECT formula or aggregate is
            /// read and no columns are extracted. Nothing is caught here, so a failed late-bound
            /// read reaches the caller.
            /// </summary>
            public SemanticLayerObjectElement GetSemanticLayerObjectFromCondition(object classe, object predCond, string root, string parentUid)
            {
                var semanticLayerObject = new SemanticLayerObjectElement();
                var t = default(SemanticLayerObjectElement);
                t = semanticLayerObject;
                t.Name = HttpUtility.HtmlDecode(Conversions.ToString(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(predCond, null, "Name", new object[] {}, null, null, null))));
                t.ProviderComment = Conversions.ToString(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(predCond, null, "Description", new object[] {}, null, null, null)));
                t.Qualification = "Condition";
                t.TypeObject = GetTypeB(Conversions.ToString(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(predCond, null, "FilterType", new object[] {}, null, null, null))));
                t.Visible = Conversions.ToBoolean(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(predCond, null, "Show", new object[] {}, null, null, null)));
                t.Uid = Conversions.ToString(NewLateBinding.LateGet(predCond, null, "ID", new object[] {}, null, null, null));
                t.FormuleWhere = Conversions.ToString(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(predCond, null, "Where", new object[] {}, null, null, null)));
                t.Directory = root;
                t.DirectoryDescription = Conversions.ToString(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(classe, null, "Description", new object[] {}, null, null, null)));
                t.DirectoryVisible = Conversions.ToBoolean(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(classe, null, "Show", new object[] {}, null, null, null)));
                t.LastDirectory = Conversions.ToString(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(RuntimeHelpers.GetObjectValue(NewLateBinding.LateGet(predCond, null, "RootClass", new object[] {}, null, null, null)), null, "Name", new object[] {}, null, null, null)));
                // Example: parentUid "U1" and ID "7" give "U1.7(Condition)".
                t.InternalIdentifiant = parentUid + "." + t.Uid + "(" + t.Qualification + ")";
                return semanticLayerObject;
            }

            /// <summary>
            /// Accepts a numeric code or an English name, compared case-sensitively; null becomes
            /// an empty string and, like any unknown value, yields "Autre". "3" or "Measure" gives
            /// "Indicateur" and "Filter" gives "Condition".
            /// </summary>
            public string GetQualification(string val)
            {
                switch (val ?? "")
                {
                    case "1":
                    case "Dimension":
                        {
                            return "Dimension";
                        }

                    case "2":
                    case "Information":
                        {
                            return "Information";
                        }

                    case "3":
                    case "Measure":
                        {
                            return "Indicateur";
                        }

                    case "Filter":
                        {
                            return "Condition";
                        }

                    default:
                        {
                            return "Autre";
                        }
                }
            }

            /// <summary>
            /// Only "1" gives "Numérique"; "2"/"String" and "3"/"DateTime"/"Date" accept either
            /// form. Matching is case-sensitive, and null or unknown values give "Autre".
            /// </summary>
            public static string GetTypeB(string val)
            {
                switch (val ?? "")
                {
                    case "1":
                        {
                            return "Numérique";
                        }

                    case "2":
                    case "String":
                        {
                            return "Alphanumérique";
                        }

                    case "3":
                    case "DateTime":
                    case "Date":
                        {
                            return "Date";
                        }

                    case "4":
                        {
                            return "Texte long";
                        }

                    default:
                        {
                            return "Autre";
                        }
                }
            }

            /// <summary>
            /// Maps "0" to "Base de données déléguée" through "5" to "Nombre"; "6", null and any
            /// other value all give "Aucun".
            /// </summary>
            public static string GetAggregateFunction(string val)
            {
                switch (val ?? "")
                {
                    case "0":
                        {
                            return "Base de données déléguée";
                        }

                    case "1":
                        {
                            return "Somme";
                        }

                    case "2":
                        {
                            return "Max";
                        }

                    case "3":
                        {
                            return "Min";
                        }

                    case "4":
                        {
                            return "Moyenne";
                        }

                    case "5":
                        {
                            return "Nombre";
                        }

                    case "6":
                        {
                            return "Aucun";
                        }

                    default:
                        {
                            return "Aucun";
                        }
                }
            }
        }
}

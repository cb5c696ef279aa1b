/*
 * Turns late-bound SAP BI universe objects and conditions into SemanticLayerObjectElement values,
 * translating raw codes into French labels for qualification, data type and aggregation. For
 * ordinary objects, GetSemanticLayerObject also scans the Select and Where formulas with regular
 * expressions to attach column and table elements. Physical names are resolved through the
 * caller's SAPBIUniversTable list, where aliases and derived tables map back to their origin
 * tables and columns. LinkBetweenSemanticLayerObject is a separate second pass. It finds @SELECT
 * and @WHERE references to other objects in a formula and attaches those objects, so every object
 * of the layer should already exist when it runs.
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
using Microsoft.VisualBasic.CompilerServices;

namespace CalreVik.Connectivity.SAPBIUnivers
{
    /// <summary>
    /// Stateless helper: no fields, so one instance can serve any number of objects, and the three
    /// code translators are also usable without an instance.
    /// </summary>
    public class SemanticLayerObjectTools
    {
        public SemanticLayerObjectTools()
        {
        }

        /// <summary>
        /// Reads every property through VB late binding on the universe COM-style objects. Columns
        /// are extracted only when both tables and database are non-null. Any exception is
        /// swallowed and the partly filled element is returned, so a caller cannot tell a failed
        /// read from an object with no columns.
        /// </summary>
        public SemanticLayerObjectElement GetSemanticLayerObject(object classe, object businessObject, string root, ref List<SAPBIUniversTable> tables, ref DatabaseElement database)
        {
            SemanticLayerObjectElement semanticLayerObject = new SemanticLayerObjectElement();

            try
            {
                // Computed first because the translated label is reused in InternalIdentifiant
                // below.
                var qualification = GetQualification(Conversions.ToString(NewLateBinding.LateGet(businessObject, null, "Qualification", new object[] { }, null, null, null)));
                // Only the name is HTML-decoded, so entities such as &amp; become characters here
                // but stay encoded in Description.
                semanticLayerObject.Name = HttpUtility.HtmlDecode(Conversions.ToString(NewLateBinding.LateGet(businessObject, null, "Name", new object[] { }, null, null, null)));
                semanticLayerObject.Description = Conversions.ToString(NewLateBinding.LateGet(businessObject, null, "Description", new object[] { }, null, null, null));
                semanticLayerObject.Qualification = qualification;
                semanticLayerObject.TypeObject = GetTypeB(Conversions.ToString(NewLateBinding.LateGet(businessObject, null, "Type", new object[] { }, null, null, null)));
                semanticLayerObject.Aggregate = GetAggregateFunction(Conversions.ToString(NewLateBinding.LateGet(businessObject, null, "AggregateFunction", new object[] { }, null, null, null)));
                semanticLayerObject.Visible = Conversions.ToBoolean(NewLateBinding.LateGet(businessObject, null, "Show", new object[] { }, null, null, null));
                semanticLayerObject.Uid = Conversions.ToString(NewLateBinding.LateGet(businessObject, null, "ID", new object[] { }, null, null, null));
                semanticLayerObject.FormuleSelect = Conversions.ToString(NewLateBinding.LateGet(businessObject, null, "Select", new object[] { }, null, null, null));
                semanticLayerObject.FormuleWhere = Conversions.ToString(NewLateBinding.LateGet(businessObject, null, "Where", new object[] { }, null, null, null));
                semanticLayerObject.Directory = root;
                semanticLayerObject.DirectoryDescription = Conversions.ToString(NewLateBinding.LateGet(classe, null, "Description", new object[] { }, null, null, null));
                semanticLayerObject.DirectoryVisible = Conversions.ToBoolean(NewLateBinding.LateGet(classe, null, "Show", new object[] { }, null, null, null));
                // LastDirectory is the name of the object's RootClass, not the root passed in;
                // LinkBetweenSemanticLayerObject matches references against this value.
                semanticLayerObject.LastDirectory = Conversions.ToString(NewLateBinding.LateGet(NewLateBinding.LateGet(businessObject, null, "RootClass", new object[] { }, null, null, null), null, "Name", new object[] { }, null, null, null));
                semanticLayerObject.Technology = "SAP BI";
                // Built from the raw ID and the translated qualification, e.g. ID 125 with
                // qualification "3" gives "125(Indicateur)".
                semanticLayerObject.InternalIdentifiant = Conversions.ToString(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject(NewLateBinding.LateGet(businessObject, null, "ID", new object[] { }, null, null, null), "("), qualification), ")"));

                // With a null table list or database, only the descriptive properties above are
                // filled.
                if (tables != null & database != null)
                    try
                    {
                        // If the object lists the tables its formula uses, each listed table gets
                        // its own search pattern; otherwise the else branch parses any
                        // table.column found in the formulas.
                        if (Operators.ConditionalCompareObjectNotEqual(NewLateBinding.LateGet(NewLateBinding.LateGet(businessObject, null, "tables", new object[] { }, null, null, null), null, "count", new object[] { }, null, null, null), 0, false) == true)
                        {
                            foreach (var table in (IEnumerable)NewLateBinding.LateGet(businessObject, null, "tables", new object[] { }, null, null, null))
                            {
                                // Pour chaque table de la formule
                                string script = Conversions.ToString(NewLateBinding.LateGet(table, null, "Name", new object[] { }, null, null, null));
                                // Anchored at the end of the name: "DB.dbo.ORDERS" gives database
                                // DB, schemaOrDatabase dbo and table ORDERS, while plain "ORDERS"
                                // fills only the table group.
                                string pattern = @"(((?<database>\[?\w+\]?)\.)?(?<schemaOrDatabase>\[?\w+\]?)\.)?\[?(?<table>\[?\w+\]?)\]?$";
                                Regex r = new Regex(pattern, RegexOptions.IgnoreCase);
                                Match m = r.Match(script);
                                // Default \w+ fragments let pattern2 accept any identifier in the
                                // positions the table name did not supply.
                                string databaseBalise = @"\w+";
                                string schemaBalise = @"\w+";
                                string tableBalise = @"\w+";
                                if (m.Success)
                                {
                                    if (m.Groups["database"].Success)
                                        databaseBalise = m.Groups["database"].Value;

                                    if (m.Groups["schemaOrDatabase"].Success)
                                        schemaBalise = m.Groups["schemaOrDatabase"].Value;

                                    if (m.Groups["table"].Success)
                                        tableBalise = m.Groups["table"].Value;
                                }

                                // The captured parts are inserted into pattern2 as regex text, so
                                // for table ORDERS it finds "ORDERS.AMOUNT" inside
                                // "SUM(ORDERS.AMOUNT)" and captures AMOUNT as the column.
                                string pattern2 = @"(((?<database>\[?" + databaseBalise + @"\]?)\.)?(?<schemaOrDatabase>\[?" + schemaBalise + @"\]?)\.)?\[?" + tableBalise + @"\]?\.(?<column>\[?\w+\]?)";
                                Match m2 = Regex.Match(semanticLayerObject.FormuleSelect, pattern2, RegexOptions.IgnoreCase);
                                var column = string.Empty;
                                TableElement objectTable = null;
                                // One schema instance is shared by every column found for this
                                // table, so a later rename of schema.Name also changes columns
                                // already added.
                                var schema = new SchemaElement();
                                var db = new DatabaseElement
                                {
                                    Name = database.Name,
                                    Technology = database.Technology,
                                    User = database.User
                                };
                                // The database's first schema, if any, is the default schema name
                                // until the formula or physical name gives another.
                                if (database.Schemata.Any())
                                    schema.Name = database.Schemata[0].Name;

                                schema.Database = db;
                                var databaseOfTable = string.Empty;
                                var schemaOfTable = string.Empty;
                                while (m2.Success)
                                {
                                    // The physical table name is resolved per column because alias
                                    // and derived tables can map different columns to different
                                    // origin tables.
                                    column = m2.Groups["column"].Value;
                                    // Les identifiants de la table du select ne sont pas les bons
                                    // Cela est dû aux tables dérivées (Façonnages)
                                    var physicalTableName = GetPhysicalTableName(tableBalise, ref tables, column);
                                    objectTable = CreateObjectTableElement(tableBalise, ref tables, column);
                                    if (m2.Groups["database"].Success)
                                    {
                                        databaseOfTable = m2.Groups["database"].Value;
                                        // This writes to the caller's database object, so the new
                                        // name is seen by the caller and copied into db for every
                                        // later table.
                                        database.Name = databaseOfTable;
                                    }
                                    if (m2.Groups["schemaOrDatabase"].Success)
                                    {
                                        schemaOfTable = m2.Groups["schemaOrDatabase"].Value;
                                        schema.Name = schemaOfTable;
                                        // A two-part prefix can be schema or database; it names
                                        // the database too when the database has no name yet.
                                        if (string.IsNullOrEmpty(database.Name))
                                            database.Name = schemaOfTable;
                                    }

                                    // A qualified physical name such as "SALES.dbo.ORDERS" sets
                                    // the schema to "dbo" and the table to "ORDERS"; the part
                                    // before is ignored.
                                    if (physicalTableName.Contains("."))
                                    {
                                        var physicalNameParts = physicalTableName.Split('.').ToList();
                                        schema.Name = physicalNameParts[physicalNameParts.Count - 2];
                                        physicalTableName = physicalNameParts[physicalNameParts.Count - 1];
                                    }

                                    objectTable = new TableElement();
                                    objectTable.Name = physicalTableName;
                                    objectTable.Schema = schema;
                                    // Derived tables map the column back to its origin column;
                                    // other tables keep the column name as written.
                                    var physicalColumnName = GetPhysicalColName(tableBalise, ref tables, column);
                                    var objectColumn = CreateColumnElement(physicalColumnName);
                                    objectColumn.TableOrView = objectTable;

                                    // Update the element
                                    semanticLayerObject.AddElement(objectColumn);
                                    m2 = m2.NextMatch();
                                }
                                // Unlike the Select search this one is case-sensitive, and Where
                                // columns keep the written name with no origin lookup.
                                m2 = Regex.Match(semanticLayerObject.FormuleWhere, pattern2); // same groups as previously to find the columns in the Where clause of the query
                                while (m2.Success)
                                {
                                    column = m2.Groups["column"].Value;
                                    objectTable = CreateObjectTableElement(tableBalise, ref tables, column);
                                    if (m2.Groups["database"].Success)
                                        databaseOfTable = m2.Groups["database"].Value;

                                    if (m2.Groups["schemaOrDatabase"].Success)
                                        schemaOfTable = m2.Groups["schemaOrDatabase"].Value;

                                    objectTable.Schema = schema;
                                    var objectColumn = CreateColumnElement(column);
                                    objectColumn.TableOrView = objectTable;
                                    semanticLayerObject.AddElement(objectColumn);
                                    m2 = m2.NextMatch();
                                }
                            }
                        }
                        else
                        {
                            // The table group is mandatory here, so every match fills it:
                            // "SALES.dbo.ORDERS.AMOUNT" gives database SALES, schema dbo, table
                            // ORDERS and column AMOUNT, and "ORDERS.AMOUNT" only table and column.
                            string pattern3 = @"(((?<database>\[?\w+\]?)\.)?(?<schemaOrDatabase>\[?\w+\]?)\.)?(?<table>\[?\w+\]?)\.(?<column>\[?\w+\]?)";
                            Match m3 = Regex.Match(semanticLayerObject.FormuleSelect, pattern3, RegexOptions.IgnoreCase);
                            var column = string.Empty;
                            TableElement objectTable = null;
                            // Starts as a schema named after the database, then takes the first
                            // schema's name when the database has schemata.
                            var schema = CreateObjectSchemaElement(database.Name);
                            var db = new DatabaseElement
                            {
                                Name = database.Name,
                                Technology = database.Technology,
                                User = database.User
                            };
                            if (database.Schemata.Any())
                                schema.Name = database.Schemata[0].Name;
                            schema.Database = db;
                            var databaseOfTable = string.Empty;
                            var schemaOfTable = string.Empty;
                            while (m3.Success)
                            {
                                column = m3.Groups["column"].Value;
                                if (m3.Groups["table"].Success)
                                    objectTable = CreateObjectTableElement(m3.Groups["table"].Value, ref tables, column);
                                if (m3.Groups["database"].Success)
                                    databaseOfTable = m3.Groups["database"].Value;
                                if (m3.Groups["schemaOrDatabase"].Success)
                                    schemaOfTable = m3.Groups["schemaOrDatabase"].Value;
                                // Every Select column gets the default schema, whatever prefix the
                                // formula wrote.
                                objectTable.Schema = schema;
                                var objectColumn = CreateColumnElement(column);
                                objectColumn.TableOrView = objectTable;
                                semanticLayerObject.AddElement(objectColumn);
                                m3 = m3.NextMatch();
                            }
                            // This Where search is case-sensitive, like the Where search of the
                            // other branch.
                            m3 = Regex.Match(semanticLayerObject.FormuleWhere, pattern3);
                            while (m3.Success)
                            {
                                column = m3.Groups["column"].Value;
                                if (m3.Groups["table"].Success)
                                    objectTable = CreateObjectTableElement(m3.Groups["table"].Value, ref tables, column);
                                if (m3.Groups["database"].Success)
                                    databaseOfTable = m3.Groups["database"].Value;
                                if (m3.Groups["schemaOrDatabase"].Success)
                                    schemaOfTable = m3.Groups["schemaOrDatabase"].Value;
                                // A Where column written with a database or schema prefix gets a
                                // table with no schema.
                                if (!m3.Groups["schemaOrDatabase"].Success && !m3.Groups["database"].Success)
                                    objectTable.Schema = schema;
                                var objectColumn = CreateColumnElement(column);
                                objectColumn.TableOrView = objectTable;
                                semanticLayerObject.AddElement(objectColumn);
                                m3 = m3.NextMatch();
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                        // A failure while extracting columns stops extraction, but columns added
                        // before it stay on the element.
                        var message = ex.Message;
                    }
            }
            catch (Exception ex)
            {
                var error = "toto";
                error += ex.Message;
            }
            // Returned in every case, including after a swallowed exception.
            return semanticLayerObject;
        }

        public void LinkBetweenSemanticLayerObject(ref SemanticLayerObjectElement semanticLayerObject, ref SemanticLayerElement semanticLayer)
        {
            // The folder part stops at the first backslash; the object name allows spaces,
            // brackets and many punctuation marks, and it ends at the first ")" outside a bracket pair
            // of its own, so "Revenue (EUR)" stays whole.
            var r = new Regex(@"(?i)@(SELECT|WHERE)\((?<directory>[^\\]*)\\(?<objectName>(?:[\w\s\-\*\.\+\?\^\[\]\|\{\}\\\/\'\""=`<>]|\([^()]*\))*?)\)");
            // Select and Where are joined with a space so one scan covers both formulas.
            var script = semanticLayerObject.FormuleSelect + " " + semanticLayerObject.FormuleWhere;
            script = script.Replace("\r\n", " ");
            script = script.Replace("\n", " ");
            script = script.Replace("\t", " ");
            // After upper-casing, the captured names are upper case; the later comparisons ignore
            // case, so they still match the stored names.
            script = script.ToUpper();
            var processed = new List<String>();
            // Cheap substring check that skips the regex for formulas with no references.
            if (script.Contains("@SELECT(") | script.Contains("@WHERE("))
            {
                var matches = r.Matches(script);
                foreach (Match m in matches)
                {
                    var objectName = String.Empty;
                    var directory = String.Empty;
                    if (m.Groups["directory"].Success)
                        directory = m.Groups["directory"].Value;
                    if (m.Groups["objectName"].Success)
                        objectName = m.Groups["objectName"].Value;
                    // Keyed on "FOLDER\OBJECT", so a reference repeated in Select and Where adds
                    // its objects once; no match adds nothing, several matches add all.
                    if (!processed.Contains(directory + @"\" + objectName))
                    {
                        var linkedObjects = semanticLayer.SemanticLayerObjects.Where(slo => slo.Name.Equals(objectName, StringComparison.OrdinalIgnoreCase) & slo.LastDirectory.Equals(directory, StringComparison.OrdinalIgnoreCase)).ToList();
                        semanticLayerObject.AddElements(linkedObjects);
                        processed.Add(directory + @"\" + objectName);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a bare schema holding only the given name.
        /// </summary>
        private SchemaElement CreateObjectSchemaElement(string name)
        {
            SchemaElement result = new SchemaElement();
            result.Name = name;
            return result;
        }

        /// <summary>
        /// Resolves the name through the universe tables and keeps only the last dot-separated
        /// part, e.g. "SALES.dbo.ORDERS" becomes "ORDERS"; any schema part is dropped here.
        /// </summary>
        private TableElement CreateObjectTableElement(string name, ref List<SAPBIUniversTable> tables, string colName)
        {
            TableElement result = new TableElement();
            var tableName = GetPhysicalTableName(name, ref tables, colName);
            if (tableName.Contains("."))
            {
                var tableNameParts = tableName.Split('.').ToList();
                tableName = tableNameParts[tableNameParts.Count - 1];
            }
            result.Name = tableName;
            return result;
        }

        /// <summary>
        /// Searches by the upper-cased name against each table's origin name or own name, so those
        /// fields must hold upper-case text to match. Plain tables give their own name, alias or
        /// derived tables give the origin for the column, and an unknown name comes back as given.
        /// The list must not be null.
        /// </summary>
        private string GetPhysicalTableName(string name, ref List<SAPBIUniversTable> tables, string colName)
        {
            var table = tables.FirstOrDefault(t => t._strTableOrigine == name.ToUpper() || t._strName == name.ToUpper());
            var tableName = name;
            if (table != null)
                if (!table._isAlias & !table._isDerived)
                    tableName = table._strName;
                else
                    tableName = table.GetTableNameOrigin(colName);
            return tableName;
        }

        /// <summary>
        /// Only derived tables remap the column name; for alias or plain tables, and for names not
        /// found, the given column name is returned.
        /// </summary>
        private string GetPhysicalColName(string tableName, ref List<SAPBIUniversTable> tables, string colName)
        {
            var table = tables.FirstOrDefault(t => t._strTableOrigine == tableName.ToUpper() || t._strName == tableName.ToUpper());
            var result = colName;
            if (table != null)
                if (table._isDerived)
                    result = table.GetColNameOrigin(colName);
            return result;
        }

        /// <summary>
        /// Builds a bare column holding only the name; the caller sets its table.
        /// </summary>
        private ColumnElement CreateColumnElement(string columnName)
        {
            ColumnElement result = new ColumnElement();
            result.Name = columnName;
            return result;
        }

        /// <summary>
        /// Builds an element for a filter condition, whose qualification is always "Condition" and
        /// whose type comes from FilterType. It sets no Select formula and extracts no columns.
        /// Unlike GetSemanticLayerObject it has no try block, so a failed late-bound read reaches
        /// the caller.
        /// </summary>
        public SemanticLayerObjectElement GetSemanticLayerObjectFromCondition(object classe, object predCond, string root)
        {
            SemanticLayerObjectElement semanticLayerObject = new SemanticLayerObjectElement();
            semanticLayerObject.Name = HttpUtility.HtmlDecode(Conversions.ToString(NewLateBinding.LateGet(predCond, null, "Name", new object[] { }, null, null, null)));
            semanticLayerObject.Description = Conversions.ToString(NewLateBinding.LateGet(predCond, null, "Description", new object[] { }, null, null, null));
            semanticLayerObject.Qualification = "Condition";
            semanticLayerObject.TypeObject = GetTypeB(Conversions.ToString(NewLateBinding.LateGet(predCond, null, "FilterType", new object[] { }, null, null, null)));
            semanticLayerObject.Visible = Conversions.ToBoolean(NewLateBinding.LateGet(predCond, null, "Show", new object[] { }, null, null, null));
            semanticLayerObject.Uid = Conversions.ToString(NewLateBinding.LateGet(predCond, null, "ID", new object[] { }, null, null, null));
            semanticLayerObject.FormuleWhere = Conversions.ToString(NewLateBinding.LateGet(predCond, null, "Where", new object[] { }, null, null, null));
            semanticLayerObject.Directory = root;
            semanticLayerObject.DirectoryDescription = Conversions.ToString(NewLateBinding.LateGet(classe, null, "Description", new object[] { }, null, null, null));
            semanticLayerObject.DirectoryVisible = Conversions.ToBoolean(NewLateBinding.LateGet(classe, null, "Show", new object[] { }, null, null, null));
            semanticLayerObject.LastDirectory = Conversions.ToString(NewLateBinding.LateGet(NewLateBinding.LateGet(predCond, null, "RootClass", new object[] { }, null, null, null), null, "Name", new object[] { }, null, null, null));
            // Gives the raw ID followed by "(Condition)", e.g. "42(Condition)".
            semanticLayerObject.InternalIdentifiant = Conversions.ToString(Operators.ConcatenateObject(NewLateBinding.LateGet(predCond, null, "ID", new object[] { }, null, null, null), "(Condition)"));
            return semanticLayerObject;
        }



        /// <summary>
        /// Accepts both numeric codes and English names, e.g. "3" and "Measure" both give
        /// "Indicateur". "Filter" is matched by name only, and anything else gives "Autre".
        /// </summary>
        public string GetQualification(string val)
        {
            switch (val)
            {
                case "1":
                case "Dimension":
                    return "Dimension";
                case "2":
                case "Information":
                    return "Information";
                case "3":
                case "Measure":
                    return "Indicateur";
                case "Filter":
                    return "Condition";
                default:
                    return "Autre";
            }
        }

        /// <summary>
        /// Only "1" gives "Numérique"; no English name maps to it, so any name other than "String",
        /// "DateTime" or "Date" gives "Autre".
        /// </summary>
        public static string GetTypeB(string val)
        {
            switch (val)
            {
                case "1":
                    return "Numérique";
                case "2":
                case "String":
                    return "Alphanumérique";
                case "3":
                case "DateTime":
                case "Date":
                    return "Date";
                case "4":
                    return "Texte long";
                default:
                    return "Autre";
            }
        }

        /// <summary>
        /// Numeric codes only: "0" gives the database-delegated label, and "6" and every unknown
        /// value both give "Aucun", so the result cannot tell them apart.
        /// </summary>
        public static string GetAggregateFunction(string val)
        {
            switch (val)
            {
                case "0":
                    return "Base de données déléguée";
                case "1":
                    return "Somme";
                case "2":
                    return "Max";
                case "3":
                    return "Min";
                case "4":
                    return "Moyenne";
                case "5":
                    return "Nombre";
                case "6":
                    return "Aucun";
                default:
                    return "Aucun";
            }
        }

    }
}

/*
 * Builds cartography table and column elements from a loaded data foundation XML document. Analyse
 * first maps the xmi:id of every SQL, alias and derived table to its businessName. It then sends
 * each table node to a handler for its type. All three handlers go through AnalyzeCommonTable,
 * which files the table under a schema and adds its columns. Tables with an owner attribute go
 * into per-owner schemas kept in _schemaElements, and the rest go into the nameless _schema.
 * GetCartographyElement and GetSchemaElement read these results afterwards.
 */
using CalreVik.BLL.Services.Connectivity.SqlParser;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Framework.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace CalreVik.Connectivity.SAPBIIdt.Analyse
{
    public class AnalyzeDfx : AnalyzeUnx
    {
        private readonly XmlNamespaceManager _nsManager;
        private SchemaElement _schema;
        /// <summary>
        /// Maps each table's xmi:id to its raw businessName. It is filled before any table is
        /// analysed, so an alias table can resolve a target that appears later in the file.
        /// </summary>
        private readonly Dictionary<string, string> _dicUidOfTableName = new Dictionary<string, string>();
        private List<SchemaElement> _schemaElements = new List<SchemaElement>();

        public AnalyzeDfx(FileInfo info) : base(info)
        {
            // Registers the prefixes of the data foundation XML against their namespace URIs,
            // using the name table of the Document created by the base constructor.
            _nsManager = new XmlNamespaceManager(Document.NameTable);
            _nsManager.AddNamespace("xmi", "http://www.omg.org/XMI");
            _nsManager.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            _nsManager.AddNamespace("connection", "http://com.businessobjects.mds.connection");
            _nsManager.AddNamespace("datafoundation", "http://com.businessobjects.mds.datafoundation");
            _nsManager.AddNamespace("expression", "http://com.businessobjects.mds.toolkit.expression");
            _nsManager.AddNamespace("view", "http://com.businessobjects.mds.datafoundation.view");
        }

        public  void Analyse(SemanticLayerElement semanticLayerElement, DatabaseElement databaseElement)
        {
            try
            {
                var document = new XmlDocument();
                var rootNode = document.SelectSingleNode(".");
                XmlTools.AddChildNode(document, rootNode, "Tables");

                _schema = new SchemaElement() { Name = "" };

                // This first pass only builds the id map. Dictionary.Add throws on a repeated
                // xmi:id, which the outer catch logs and which stops the whole analysis.
                foreach (XmlNode tableNode in Document.DocumentElement.SelectNodes("tables"))
                {
                    if (tableNode.Attributes["xsi:type"].InnerXml == "datafoundation:SQLTable" || tableNode.Attributes["xsi:type"].InnerXml == "datafoundation:AliasTable" || tableNode.Attributes["xsi:type"].InnerXml == "datafoundation:DerivedTable")
                    {
                        _dicUidOfTableName.Add(tableNode.Attributes["xmi:id"].InnerXml, tableNode.Attributes["businessName"].InnerXml);
                    }
                }

                // The second pass dispatches by xsi:type, and nodes of any other type are skipped.
                // Each handler catches its own errors, so one failing table does not stop the
                // rest.
                foreach (XmlNode tableNode in Document.DocumentElement.SelectNodes("tables"))
                {
                    if (tableNode.Attributes["xsi:type"].InnerXml == "datafoundation:SQLTable")
                    {
                        AnalyseXmlSqlTable(tableNode, databaseElement);
                    }
                    else if (tableNode.Attributes["xsi:type"].InnerXml == "datafoundation:AliasTable")
                    {
                        AnalyseXmlAliasTable(tableNode, databaseElement);
                    }
                    else if (tableNode.Attributes["xsi:type"].InnerXml == "datafoundation:DerivedTable")
                    {
                        AnalyseXmlDerivedTable(tableNode, databaseElement);
                    }
                    
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.Message + " " + e.StackTrace);
            }
        }

        private TableElement AnalyzeCommonTable(XmlNode tableNode, DatabaseElement databaseElement)
        {
            // The table name is HTML-encoded here, while column names are HTML-decoded in
            // AnalyseXmlColumnNode.
            var table = new TableElement()
            {
                Uid = tableNode.Attributes["xmi:id"].InnerXml,
                Name = System.Web.HttpUtility.HtmlEncode(tableNode.Attributes["businessName"].InnerXml),

            };

            SchemaElement schema = new SchemaElement();
                

            if (tableNode.Attributes["owner"] != null)
            {
                table.ProviderComment += "owner : " + tableNode.Attributes["owner"].InnerXml;
                // Schemas are matched by exact owner name, so all tables with owner "SALES" share
                // one SchemaElement.
                schema = _schemaElements.FirstOrDefault(s => s.Name == tableNode.Attributes["owner"].InnerXml);

                if (schema == null)
                {
                    schema = new SchemaElement() { Name = tableNode.Attributes["owner"].InnerXml };
                    // Only for this one technology does the new schema also get its own
                    // DatabaseElement named after the owner.
                    if (databaseElement.Technology == "Oracle")
                    {
                        schema.Database = new DatabaseElement() { Name = schema.Name, Technology = databaseElement.Technology };
                    }
                    _schemaElements.Add(schema);
                }

                table.Schema = schema;
            }
             
            if (tableNode.Attributes["qualifier"] != null)
            {
                table.ProviderComment += "qualifier : " + tableNode.Attributes["qualifier"].InnerXml;
            }

            // table.Schema is set by this point only when an owner attribute was present;
            // otherwise the table joins the nameless _schema.
            if (table.Schema == null)
            {
                table.Schema = _schema;
                _schema.AddElement(table);
            }
            else
            {
                table.Schema = schema;
                schema.AddElement(table);
            }


            // Columns come from child elements named Columns. They are built before a caller sets
            // Alias or renames the table, so their TableName is the node's own business name.
            foreach (XmlNode columnNode in tableNode.SelectNodes("Columns"))
            {
                AnalyseXmlColumnNode(columnNode, table);
            }

            return table;
        }

        private void AnalyseXmlDerivedTable(XmlNode tmpNode, DatabaseElement databaseElement)
        {
            try
            {
                var table =  AnalyzeCommonTable(tmpNode, databaseElement);
                table.ProviderComment += "expression : " + tmpNode.Attributes["expression"].InnerXml;

                var parser = new SqlParserService(true);
                // The stored expression is HTML-decoded before parsing, while its raw form is what
                // went into ProviderComment above.
                var tables = parser.Parsing(System.Web.HttpUtility.HtmlDecode(tmpNode.Attributes["expression"].InnerXml),databaseElement.Technology, null, false);

                // Each parsed column is matched to a table column by name, ignoring case. For
                // example, parsed "AMOUNT" updates column "amount". Parsed columns with no match
                // are dropped.
                foreach (ColumnElement column in tables)
                {
                    //check if this column is present in table
                    var colToUpdate = table.Columns.FirstOrDefault(c => String.Equals(c.Name, column.Name, StringComparison.OrdinalIgnoreCase));
                    if (colToUpdate != null)
                    {
                        // A matched column receives the parsed source elements. If there are none,
                        // an information message keyed ColumnDerivedNotFounWarn with the value
                        // "column;table" is recorded instead.
                        if (column.GetSourceElements().Count > 0)
                        {
                            colToUpdate.AddElements(column.GetSourceElements());
                        }
                        else
                        {
                            colToUpdate.MessageElements.InformationMessages.Add(new KeyValuePair<string, string>("ColumnDerivedNotFounWarn", colToUpdate.Name + ";" + table.Name));
                        }
                    }
                }

            }
            catch (Exception e)
            {
                Logger.Error(e.Message + " " + e.StackTrace);
            }
        }

        private void AnalyseXmlAliasTable(XmlNode tmpNode, DatabaseElement databaseElement)
        {
            try
            {
                var table = AnalyzeCommonTable(tmpNode, databaseElement);
                // The alias keeps the node's own business name. Name becomes the aliased table's
                // raw, unencoded business name when the aliasedTable id is in the map; otherwise
                // it stays the alias's name.
                table.Alias = System.Web.HttpUtility.HtmlEncode(tmpNode.Attributes["businessName"].InnerXml);
                if (tmpNode.Attributes["aliasedTable"] != null && _dicUidOfTableName.ContainsKey(tmpNode.Attributes["aliasedTable"].InnerXml))
                {
                    table.Name = _dicUidOfTableName[tmpNode.Attributes["aliasedTable"].InnerXml];
                }

            }
            catch (Exception e)
            {
                Logger.Error(e.Message + " " + e.StackTrace);
            }
        }

        private void AnalyseXmlSqlTable(XmlNode tmpNode, DatabaseElement databaseElement)
        {
            try
            {
                AnalyzeCommonTable(tmpNode, databaseElement);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message + " " + e.StackTrace);
            }
        }

        private void AnalyseXmlColumnNode(XmlNode tmpNode, TableElement table)
        {
            // A failure on one column is logged, and the remaining columns of the table are still
            // processed.
            try
            {
                var column = new ColumnElement()
                {
                    Uid = tmpNode.Attributes["xmi:id"].InnerXml,
                    Name = System.Web.HttpUtility.HtmlDecode(tmpNode.Attributes["businessName"].InnerXml),
                    TableName = string.IsNullOrEmpty(table.Alias) ? table.Name : table.Alias,
                    TableOrView = table
                };

                table.AddElement(column);
            }
            catch (Exception e)
            {
                Logger.Error(e.Message + " " + e.StackTrace);
            }
        }

        private void AnalyzeServer(List<AnalyzeCns> analyseCns, DatabaseElement databaseElement)
        {
        }

        /// <summary>
        /// Searches the nameless schema first and then each owner schema in creation order. It
        /// returns the first column whose Uid matches exactly, or null when none does.
        /// </summary>
        public ColumnElement GetCartographyElement(string cuid)
        {
            foreach (TableElement table in _schema.Tables)
            {
                var column = table.Columns.FirstOrDefault(c => c.Uid == cuid);
                if (column != null)
                {
                    return column;
                }
            }

            foreach (SchemaElement schema2 in _schemaElements)
            {
                foreach (TableElement table in schema2.Tables)
                {
                    var column = table.Columns.FirstOrDefault(c => c.Uid == cuid);
                    if (column != null)
                    {
                        return column;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Returns only the nameless schema. Tables filed under an owner are reachable through
        /// GetCartographyElement but not through this method.
        /// </summary>
        public SchemaElement GetSchemaElement()
        {
            return _schema;
        }
    }
}

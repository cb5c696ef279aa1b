/*
 * Runs the GSP data lineage engine over SQL text inside the constructor and loads the result into
 * the inherited table, column and relation lists. The engine first builds a column impact, and any
 * text it writes to the builder counts as an error. It then builds an XML lineage document, which
 * is deserialized into the Xml model classes. Tables and their columns are appended before
 * relations, because each relation end is looked up among the columns just added. Failures up to
 * deserialization are thrown as ParserException types, while failures during the appends are
 * caught and discarded.
 */
using System.Text;
using System.Xml.Serialization;
using gudusoft.gsqlparser;
using gudusoft.gsqlparser.dlineage;
using gudusoft.gsqlparser.nodes;
using gudusoft.gsqlparser.stmt;
using gudusoft.gsqlparser.stmt.mssql;
using NLog;
using SQLParser.Exception;
using demos.dlineageRelation;
using demos.dlineageRelation.model.xml;
using SQLParser.DataLineage.Xml;
using SQLParser.Model;
using EDbVendor = gudusoft.gsqlparser.EDbVendor;

namespace SQLParser.DataLineage;

public class DataLineageParser : AbstractParser
{
    private string XmlDataLineage { get; set; }
    
    public bool Strict { get; private set; }
    public bool ShowUiInfo { get; private set; }

    /// <summary>
    /// Shortest form, with logging, strict mode and UI info all turned off.
    /// </summary>
    public DataLineageParser(string sqlContent, EDbVendorEnum vendor) : this(sqlContent,vendor, false)
    {   
    }
        
    public DataLineageParser(string sqlContent, EDbVendorEnum vendor, Boolean log)
        : this(sqlContent, vendor, log, false, false)
    {
    }
        
    /// <summary>
    /// All the work happens here, so constructing an instance runs the whole analysis.
    /// </summary>
    public DataLineageParser(string sqlContent, EDbVendorEnum vendor, Boolean log, Boolean strict, Boolean showUiInfo) : base()
    {
        Strict = strict;
        ShowUiInfo = showUiInfo;
    
        XmlDataLineage = String.Empty;
        // SqlAfterModif starts as the unchanged input text.
        SqlAfterModif = sqlContent;

        DlineageCommon dLineageParser = null;

        Vendor = vendor;

        try
        {
            dLineageParser = new DlineageCommon(sqlContent,DbVendorExtension.GetEDbVendorByGuduSoft(vendor),Strict, ShowUiInfo);
        }
        catch (System.Exception ex)
        {
            throw new ParserExceptionInitialize(this, ex);
        }

        if (dLineageParser == null)
            throw new ParserExceptionNullValue(this);

        StringBuilder builder = new StringBuilder();

        columnImpactResult? impactResult = null;
        try
        {
            impactResult = dLineageParser.generateColumnImpact(builder);
        }
        catch (System.Exception ex)
        {
            throw new ParserException("Erreur lors de l'execution de la méthode : DataLineage.generateColumnImpact",ex);
        }

        
        // Any text written to the builder during generateColumnImpact is treated as a failure and
        // included in the exception message.
        if(builder.Length>0)
            throw new ParserException("Erreur après l'execution de la méthode : DataLineage.generateColumnImpact. Essage d'information : " + builder.ToString());
       
        demos.dlineageRelation.DlineageRelation? dlineageRelation = null;
            
        try
        {
            dlineageRelation = new demos.dlineageRelation.DlineageRelation();
                
        }
        catch (System.Exception ex)
        {
            throw new ParserExceptionInitialize(this, ex);
        }

        if (dlineageRelation == null)
            throw new ParserExceptionNullValue(this);

        try
        {
            XmlDataLineage = dlineageRelation.generateDlineageRelation(dLineageParser,impactResult);
        }
        catch (System.Exception ex)
        {
            throw new ParserException("Erreur lors de l'execution de la méthode : DataLineage.generateDlineageRelation",ex);
        }

        // An empty lineage document ends construction without adding any tables or relations.
        if (string.IsNullOrEmpty(XmlDataLineage))
            return;
            
        SQLParser.DataLineage.Xml.DlineageRelation dLineage = null;

        try
        {
            var xmlSerialize = new XmlSerializer(typeof(SQLParser.DataLineage.Xml.DlineageRelation));
            using ( var reader = new StringReader(XmlDataLineage))
            {
                dLineage = (SQLParser.DataLineage.Xml.DlineageRelation)xmlSerialize.Deserialize(reader);
            }
        }
        catch (System.InvalidOperationException ex)
        {
            // XmlSerializer reports malformed or non-matching XML as InvalidOperationException, so
            // that case gets its own message, separate from other failures.
            throw new ParserException("Erreur lors de la désérialisation du résultat du parser.",ex);
        }
        catch (System.Exception ex)
        {
            throw new ParserException("Erreur divers dans le processus de désérialisation du résultat du parser.",ex);
        }

                
        //Ajout des tables dans le résultat de l'analyser
        if (dLineage != null)
        {
                
            // Each append step has its own catch that discards the error, so a failure while
            // adding tables still lets relations be tried, and the lists keep whatever was added
            // before the failure.
            try
            {
                AppendTables(dLineage);
            }
            catch (System.Exception ex)
            {
                    
            }

            try
            {
                AppendColumnRelations(dLineage);
            }
            catch (System.Exception ex)
            {
                    
            }
        }
    }

        
    private void AppendTables(SQLParser.DataLineage.Xml.DlineageRelation dlineage)
    {
            
        if (dlineage.Table != null)
        {
            foreach (SQLParser.DataLineage.Xml.Table xmlTable in dlineage.Table)
            {
                var table = GenerateTableByName(xmlTable.Name);
                // A null IsView counts as false; any other value goes through Convert.ToBoolean.
                table.IsView = ((xmlTable.IsView != null) ? Convert.ToBoolean(xmlTable.IsView) : false);

                if (xmlTable.Column != null)
                {
                    foreach (var column in xmlTable.Column)
                    {
                        // Each column holds a reference to its table before that table is added to
                        // the table list.
                        lstColumns.Add(new SQLParser.Model.Column(column.Name, table));
                    }
                }

                lstTables.Add(table);
            }
        }
    }

    private void AppendColumnRelations(SQLParser.DataLineage.Xml.DlineageRelation dlineage)
    {

        if (dlineage.Relation != null)
        {
            foreach (SQLParser.DataLineage.Xml.Relation relation in dlineage.Relation)
            {
                // Both ends are looked up by column and table name; a relation with an end that is
                // not found is dropped.
                SQLParser.Model.Column src = FindColumn(relation.Source.Column, relation.Source.Table);
                SQLParser.Model.Column trg = FindColumn(relation.Target.Column, relation.Target.Table);

                if (src != null && trg != null)
                {
                    
                    // The target column is passed first and the source column second.
                    var colRelation = new SQLParser.Model.Relation(trg, src);

                    // Contains keeps an equal relation from being added twice when the XML repeats
                    // it.
                    if (!lstRelations.Contains(colRelation))
                    {
                        lstRelations.Add(colRelation);
                    }
                }
                else
                { 
                    _ = Log;
                }
            }
        }
    }
}

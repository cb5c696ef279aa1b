/*
 * Runs SQL text through the gudusoft lineage pipeline entirely inside the constructor and loads
 * the result into the inherited table, column and relation lists. The steps are: build
 * DlineageCommon, compute column impact, turn it into lineage XML through DlineageRelation,
 * deserialize that XML into the Xml classes, then append tables before relations. A failure in the
 * first three stages throws a ParserException subtype. Errors while appending are caught and
 * dropped, so whatever was appended before the error stays in the lists.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using demos.dlineageRelation;
using demos.dlineageRelation.model.xml;
using gudusoft.gsqlparser;
using SQLParser.DataLineage.Xml;
using SQLParser.Exception;
using Table = SQLParser.Model.Table;

namespace SQLParser.DataLineage{
    public class DataLineageParser : AbstractParser, IParser
    {
        private string XmlDataLineage { get; set; }
        public bool Strict { get; private set; }
        public bool ShowUiInfo { get; private set; }

        /// <summary>
        /// Chains to the full constructor with log, strict and showUiInfo all false.
        /// </summary>
        public DataLineageParser(string sqlContent, EDbVendorEnum vendor) : this(sqlContent, vendor, false) 
        {
        }

        public DataLineageParser(string sqlContent, EDbVendorEnum vendor, bool log) : this(sqlContent, vendor, log, false, false)
        {
        }

        public DataLineageParser(string sqlContent, EDbVendorEnum vendor, bool log, bool strict, bool showUiInfo)
        {
            Strict = strict;
            ShowUiInfo = showUiInfo;
            XmlDataLineage = string.Empty;
            // SqlAfterModif is set before the library is called, so ParserException subtypes built
            // from this parser can already report it.
            SqlAfterModif = sqlContent;
            
            

            DlineageCommon dlineageCommonObject = null;
            try
            {
                // The project's vendor enum is mapped to the gudusoft vendor through
                // GetEDbVendorByGuduSoft. Any exception from setup is wrapped in
                // ParserExceptionInitialize.
                dlineageCommonObject = new DlineageCommon(sqlContent, vendor.GetEDbVendorByGuduSoft(), Strict, ShowUiInfo);
            }
            catch (System.Exception ex)
            {
                throw new ParserExceptionInitialize(this, ex);
            }
            
            if (dlineageCommonObject == null)
            {
                throw new ParserExceptionNullValue(this);
            }

            StringBuilder infoMessage = new StringBuilder();

            demos.dlineageRelation.model.xml.columnImpactResult columnImpact = null;
            try
            {
                columnImpact = dlineageCommonObject.generateColumnImpact(infoMessage);
            }
            catch (System.Exception ex)
            {
                throw new ParserException("Erreur lors de l'execution de la méthode : DataLineage.generateColumnImpact", ex);
            }
            
            if (infoMessage.Length > 0)
            {
                // The library reports some problems by writing to infoMessage rather than
                // throwing, so any text at all is treated as a failure, even when a column impact
                // was returned.
                throw new ParserException("Erreur après l'execution de la méthode : DataLineage.generateColumnImpact. Essage d'information : " + infoMessage.ToString());
            }
            
            demos.dlineageRelation.DlineageRelation dlineageRelationObject = null;
            try
            {
                dlineageRelationObject = new demos.dlineageRelation.DlineageRelation();
            }
            catch (System.Exception ex)
            {
                throw new ParserExceptionInitialize(this, ex);
            }
            
            if (dlineageRelationObject == null)
            {
                throw new ParserExceptionNullValue(this);
            }

            try
            {
                XmlDataLineage = dlineageRelationObject.generateDlineageRelation(dlineageCommonObject, columnImpact);
            }
            catch (System.Exception ex)
            {
                throw new ParserException("Erreur lors de l'execution de la méthode : DataLineage.generateDlineageRelation", ex);
            }
            
            // An empty or null XML result is not an error: the constructor returns with nothing
            // appended.
            if(string.IsNullOrEmpty(XmlDataLineage))
            {
                return;
            }
            
            Xml.DlineageRelation dlineage = null;
            
            
            try
            {
                XmlSerializer serializer2 = new XmlSerializer(typeof(SQLParser.DataLineage.Xml.DlineageRelation));
                using (StringReader reader = new StringReader(this.XmlDataLineage))
                {
                    dlineage = (SQLParser.DataLineage.Xml.DlineageRelation)serializer2.Deserialize(reader);
                }
            }
            catch ( InvalidOperationException ex)
            {
                // XmlSerializer.Deserialize reports malformed or mismatched XML as
                // InvalidOperationException, so that case gets its own message. Anything else
                // falls through to the general catch.
                throw new ParserException("Erreur lors de la désérialisation du résultat du parser.", ex);
            }
            catch (System.Exception ex)
            {
                throw new ParserException("Erreur divers dans le processus de désérialisation du résultat du parser.", ex);
            }

            if (dlineage != null)
            {
                try
                {
                    // Tables are appended first and relations second, each in its own try, so an
                    // exception while appending tables still lets relations be attempted.
                    AppendTables(dlineage);
                }
                catch (System.Exception)
                {
                }

                try
                {
                    AppendColumnRelations(dlineage);
                }
                catch (System.Exception)
                {
                }
            }
        }

        private void AppendTables(Xml.DlineageRelation dlineage)
        {
            if (dlineage.Table != null)
            {
                foreach (Xml.Table table in dlineage.Table)
                {
                    SQLParser.Model.Table t = this.GenerateTableByName(table.Name);
                    // A missing isView attribute means false. Otherwise Convert.ToBoolean accepts
                    // only "true" or "false" in any case; any other text throws, and the catch
                    // around AppendTables then ends the loop, leaving the rest of the tables
                    // unadded.
                    t.IsView = table.IsView != null && System.Convert.ToBoolean(table.IsView);
                    if (table.Column != null)
                    {
                        foreach (Xml.Column column in table.Column)
                        {
                            // Each column is created with its parent model table. The columns go
                            // into lstColumns, while the table itself goes into lstTables after
                            // its columns.
                            this.lstColumns.Add(new SQLParser.Model.Column(column.Name, t));
                        }
                    }

                    this.lstTables.Add(t);
                }
            }
        }

        private void AppendColumnRelations(Xml.DlineageRelation dlineage)
        {
            if (dlineage.Relation != null)
            {
                foreach (Xml.Relation relation in dlineage.Relation)
                {
                    // Both ends of the relation are looked up by column and table name. A relation
                    // is skipped when either end cannot be resolved.
                    SQLParser.Model.Column source = this.FindColumn(relation.Source.Column, relation.Source.Table);
                    SQLParser.Model.Column target = this.FindColumn(relation.Target.Column, relation.Target.Table);

                    if (source != null && target != null)
                    {
                        // The Relation constructor takes the target first, then the source.
                        // Contains keeps duplicates out as judged by Relation's own equality.
                        SQLParser.Model.Relation r = new SQLParser.Model.Relation(target, source);
                        if (!lstRelations.Contains(r))
                        {
                            lstRelations.Add(r);
                        }
                    
                    }
                }
            }
        }
    }

}

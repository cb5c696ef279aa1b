/*
 * Turns a SQL script into table, column and relation models. The DataFlowAnalyzer produces lineage
 * XML, which is deserialized into Xml.Dlineage and then walked to fill the parser's table, column
 * and relation lists. Tables, views and result sets are registered first with their columns, so
 * that the column ids named in relations can be resolved with FindColumnById. Data-flow relations
 * are then followed from each source to the last target they reach, and star columns are narrowed
 * to named columns where possible. Finally each relation's target gets an ordinal position from
 * its coordinates in the SQL text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Text.RegularExpressions;

using dataFlowAnalyzer;
using NLog;
using gudusoft.gsqlparser;

using SQLParser.DataFlow.Xml;

namespace SQLParser.DataFlow
{
    public class DataFlowParser : AbstractParser, IParser
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        public ESqlStatementType SqlStatementType;

        /// <summary>
        /// Raw lineage XML from the latest ParseSqlRequest call; it is reset to empty at the start
        /// of each call.
        /// </summary>
        private string XmlDataFlow { get; set; }

        /// <summary>
        /// Used for Teradata. An alias-less table entry whose name equals another entry's alias
        /// takes over that entry's name and alias, so both denote the same table. Matching ignores
        /// case and stops after the first rewrite. Example: entries {Name "t"} and {Name
        /// "DB.ORDERS", Alias "T"} leave the first as {Name "DB.ORDERS", Alias "T"}.
        /// </summary>
        private void CheckFackTableWithAlias(Xml.Dlineage xmlResult)
        {
            if (xmlResult.Table != null)
            {
                foreach (var possibleAlias in xmlResult.Table.Where(t => string.IsNullOrEmpty(t.Alias)))
                {
                    var tbl = xmlResult.Table.Where(t => !string.IsNullOrEmpty(t.Alias) && t.Alias.Equals(possibleAlias.Name, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
                    if (tbl != null)
                    {
                        possibleAlias.Name = tbl.Name;
                        possibleAlias.Alias = tbl.Alias;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Registers each table, view and result set of the XML as a model table carrying its XML
        /// id and type, and adds its columns through AddColumnsToTable so that later lookups by id
        /// and parent id can find them. Only plain tables get the alias and a duplicate check.
        /// Views and result sets are added only when they have columns, whereas a table without
        /// columns is still added.
        /// </summary>
        private void AppendTables(Dlineage dlineage)
        {
            if (dlineage.Table != null)
            {
                foreach (var tbl in dlineage.Table)
                {
                    var table = GenerateTableByName(tbl.Name, tbl.Alias ?? string.Empty);
                    table.Id = tbl.Id;
                    table.Type = tbl.Type;

                    if (tbl.Column != null)
                        AddColumnsToTable(table, tbl.Column);

                    // The columns are already registered at this point, even when an equal table
                    // is already listed and this one is not added.
                    if (!lstTables.Contains(table))
                        lstTables.Add(table);
                }
            }

            if (dlineage.View != null)
            {
                foreach (var tbl in dlineage.View)
                {
                    var table = GenerateTableByName(tbl.Name);
                    table.IsView = true;
                    table.Id = tbl.Id;
                    table.Type = tbl.Type;

                    if (tbl.Column != null)
                    {
                        AddColumnsToTable(table, tbl.Column);
                        lstTables.Add(table);
                    }
                }
            }

            if (dlineage.Resultset != null)
            {
                foreach (var tbl in dlineage.Resultset)
                {
                    var table = GenerateTableByName(tbl.Name);
                    table.IsResultSet = true;
                    table.Id = tbl.Id;
                    table.Type = tbl.Type;

                    if (tbl.Column != null)
                    {
                        AddColumnsToTable(table, tbl.Column);
                        lstTables.Add(table);
                    }
                }
            }
        }

        /// <summary>
        /// Relations that take part in data flow: those typed dataflow, plus constant relations
        /// that have sources. A new list is built on every call, so callers may filter it freely. A
        /// missing relation list yields an empty list.
        /// </summary>
        private IEnumerable<Relation> GetAllRelationDataFlow(Dlineage dlineage)
        {
            if (dlineage != null && dlineage.Relation != null)
                return dlineage.Relation.Where(r => r.IsDataFlow || (r.IsConstant && r.Source != null)).ToList();
            else
                return new List<Relation>();
        }

        /// <summary>
        /// Collects every data-flow relation reachable from target, depth first. First come the
        /// relations that list target as a source (a source with the same Id and Parent_id, via
        /// Relation.Equals and Source.Equals), then the relations reachable from each such
        /// relation's target.
        /// </summary>
        private IEnumerable<Relation> GetAllRelationDataFlow(Dlineage dlineage, Target target)
        {
            var list = new List<Relation>();

            var rels = GetAllRelationDataFlow(dlineage).Where(rel => rel.Equals(target));

            foreach (var rel in rels)
            {
                list.Add(rel);
                list.AddRange(GetAllRelationDataFlow(dlineage, rel.Target));
            }

            return list;
        }

        /// <summary>
        /// Turns data-flow relations into model relations. Each source column becomes the source
        /// side, and CreateRelation follows the flow from the relation's target to its final
        /// targets. Afterwards, unless allowStarLink is set, links into star columns are pruned.
        /// </summary>
        private void AppendColumnRelations(Dlineage dlineage, bool allowStarLink = false)
        {
            if (dlineage.Relation != null)
            {
                foreach (var relation in GetAllRelationDataFlow(dlineage).ToList())
                {
                    // For a constant relation, each source's Value becomes a column name inside a
                    // throwaway CONSTANT table; sources without a Value are skipped.
                    if (relation.IsConstant)
                    {
                        var constTable = new Model.Table("CONSTANT");

                        foreach (var source in relation.Source)
                        {
                            if (source.Value != null)
                            {
                                var tmpCol = new Model.Column(source.Value, constTable);
                                CreateRelation(dlineage, tmpCol, relation.Target);
                            }
                        }

                        continue;
                    }

                    if (relation.Source != null)
                    {
                        foreach (var source in relation.Source)
                        {
                            if (source != null && source.Column != null)
                            {
                                Model.Column sourceColumn;

                                // A source whose column text contains CURRENT_TIMESTAMP is treated
                                // as a constant instead of being looked up by id.
                                if (source.Column.Contains("CURRENT_TIMESTAMP"))
                                {
                                    var constTable = new Model.Table("CONSTANT");
                                    sourceColumn = new Model.Column(source.Column, constTable);
                                }
                                else
                                    sourceColumn = FindColumnById(source.Id, source.Parent_id);
                                
                                // Sources whose id pair matches no registered column are skipped.
                                if (sourceColumn != null)
                                    CreateRelation(dlineage, sourceColumn, relation.Target);
                            }
                        }
                    }
                }
                // A relation into a star column is dropped when the same table also receives
                // relations into named columns. Example: with links into T.* and T.A, the T.* link
                // is removed, while a link into U.* stays if U has no named target column. Nothing
                // is pruned when no link targets a named column.
                if (!allowStarLink) {
                    if (Relations.Where(r => (r.Target != null) & (r.Source != null) && r.Target.IsSqlStar).Any())
                    {
                        if (Relations.Where(r => r.Target != null && !r.Target.IsSqlStar).Any())
                        {
                            var listTableValide = Relations.Where(r => (r.Target != null) & (r.Source != null) && !r.Target.IsSqlStar).Select(r => r.Target.Table).Distinct();
                            lstRelations.RemoveAll(r => (r.Target != null) & (r.Source != null) && r.Target.IsSqlStar && listTableValide.Contains(r.Target.Table));
                        }
                    }
                }
                
            }
        }

        /// <summary>
        /// Links sourceColumn to every final target reached from target through GetNextTargets,
        /// creating one model relation per final target. Model.Relation takes the target first and
        /// the source second.
        /// </summary>
        private void CreateRelation(Dlineage dlineage, Model.Column sourceColumn, Target target)
        {
            var allTargets = GetNextTargets(dlineage, target);

            foreach (var tgt in allTargets)
            {
                Model.Relation relation;

                var targetColumn = FindColumnById(tgt.Id, tgt.Parent_id);

                // A final target with no registered column becomes a column named after the XML
                // target, inside a new result-set table named after the target's parent.
                if (targetColumn == null)
                {
                    var rsTbl = new Model.Table(tgt.Parent_name);
                    rsTbl.IsResultSet = true;
                    targetColumn = new Model.Column(tgt.Column, rsTbl);

                    relation = new Model.Relation(targetColumn, sourceColumn);
                }
                else
                {
                    // The target side is rebuilt from the XML target's column name and the table
                    // of the registered column.
                    var tmpTargetColumn = new Model.Column(tgt.Column, targetColumn.Table);
                    // A star source feeding a named target is narrowed to a named column in the
                    // star's table. If the relation feeding tgt itself has a star source, the
                    // target column's own name is used, so T.* into V.A gives T.A. Otherwise the
                    // name comes from the column reached by walking back with
                    // GetPreviousColumnsTarget, and the star is kept when that walk finds no
                    // column.
                    if (targetColumn.Name != "*" && sourceColumn.Name == "*")
                    {
                        var rel = GetRelationWhithTarget(dlineage, tgt);
                        var firstSource = rel.Source.Any(s => s.IsSqlStar);
                        if (firstSource)
                        {
                            var sourceCol = new Model.Column(FindColumnById(tgt.Id, tgt.Parent_id).Name, sourceColumn.Table);
                            relation = new Model.Relation(tmpTargetColumn, sourceCol);
                        }
                        else
                        {
                            var prevCol = GetPreviousColumnsTarget(dlineage, rel.Source.ToList()[0]);
                            var prevColumn = prevCol != null ? FindColumnById(prevCol.Id, prevCol.Parent_id) : null;
                            if (prevColumn != null)
                            {
                                var sourceCol = new Model.Column(prevColumn.Name, sourceColumn.Table);
                                relation = new Model.Relation(tmpTargetColumn, sourceCol);
                            }
                            else
                            {
                                relation = new Model.Relation(tmpTargetColumn, sourceColumn);
                            }
                        }

                    }
                    else
                    {
                        relation = new Model.Relation(tmpTargetColumn, sourceColumn);
                    }

                }

                // Adds the relation only if an equal one is not already in the list.
                if (!lstRelations.Contains(relation) ? (relation.Source != null | relation.Target != null) : false)
                    lstRelations.Add(relation);

            }
        }

        /// <summary>
        /// Walks backwards from source. It finds the first data-flow relation whose target matches
        /// source, and while that relation has a non-star source it repeats from that relation's
        /// first non-star source. It returns the target of the first relation reached whose sources
        /// are all stars, or null when the walk reaches a column that no relation targets.
        /// </summary>
        private Target GetPreviousColumnsTarget(Dlineage dlineage, Source source)
        {
            var target = new Target()
            {
                Id = source.Id,
                Column = source.Column,
                Coordinate = source.Coordinate,
                Parent_id = source.Parent_id,
                Parent_name = source.Parent_name
            };

            var rel = GetRelationWhithTarget(dlineage, target);

            if (rel != null)
            {
                if (rel.Source.Any(s => !s.IsSqlStar))
                {
                    return GetPreviousColumnsTarget(dlineage, rel.Source.FirstOrDefault(s => !s.IsSqlStar));
                }
                else
                {
                    return rel.Target;
                }
            }

            return null;
        }

        private IEnumerable<Target> GetNextTargets(Dlineage dlineage, Target lastValidTarget)
        {
            return GetNextTargets(dlineage, lastValidTarget, new List<Target>());
        }

        /// <summary>
        /// Depth-first walk forward from lastValidTarget that returns the final targets, meaning
        /// those that no further relation takes as a source. Path holds the targets on the current
        /// branch, so a relation leading back to one of them is not followed again; each call
        /// pushes its target and pops it before returning. Example: if A feeds B and B feeds C and
        /// D, the result is [C, D]; a target that nothing consumes is returned on its own.
        /// </summary>
        private IEnumerable<Target> GetNextTargets(Dlineage dlineage, Target lastValidTarget, List<Target> path)
        {
            path.Add(lastValidTarget);
            // GetRelationWhereTargetEqualsSource returns null when the XML has no relations; rels
            // then stays null and the target counts as final.
            var rels = GetRelationWhereTargetEqualsSource(dlineage, lastValidTarget)?.Where(r => !path.Contains(r.Target)).ToList();

            if (rels != null && rels.ToList().Any())
            {
                var targets = new List<Target>();
                foreach (var rel in rels)
                {
                    targets.AddRange(GetNextTargets(dlineage, rel.Target, path));
                }

                path.RemoveAt(path.Count - 1);
                return targets;
            }

            path.RemoveAt(path.Count - 1);
            return new List<Target>()
            {
                lastValidTarget
            };
        }

        private IEnumerable<Relation> GetRelationWhereTargetEqualsSource(Dlineage dlineage, Target target)
        {
            return GetRelationWhereTargetEqualsSource(dlineage, target, true);
        }

        /// <summary>
        /// Returns the data-flow relations that have target among their sources (same Id and
        /// Parent_id), or null when target, dlineage or its relation list is null. With
        /// protectionStar, a relation leading into a star column is kept only when that star column
        /// is registered and belongs to a view, so the flow does not continue into other star
        /// columns.
        /// </summary>
        private IEnumerable<Relation> GetRelationWhereTargetEqualsSource(Dlineage dlineage, Target target, bool protectionStar)
        {
            if (target != null && dlineage != null && dlineage.Relation != null)
            {
                var allRels = GetAllRelationDataFlow(dlineage);
                var rels = allRels.Where(r => r.Equals(target));
                if (protectionStar)
                    return rels.Where(r => !r.Target.IsSqlStar || (FindColumnById(r.Target.Id, r.Target.Parent_id) != null && FindColumnById(r.Target.Id, r.Target.Parent_id).Table.IsView));
                else
                    return rels;
            }

            return null;
        }

        private IEnumerable<Relation> GetRelationWhereTargetEqualsSource(Dlineage dlineage, Source source)
        {
            return GetRelationWhereTargetEqualsSource(dlineage, source, true);
        }

        /// <summary>
        /// Returns the data-flow relations that list source among their sources, or null on null
        /// input. With protectionStar, a relation is kept only when its first listed source is not
        /// a star. The source argument serves only as the fallback for an empty list, which a
        /// matched relation never has.
        /// </summary>
        private IEnumerable<Relation> GetRelationWhereTargetEqualsSource(Dlineage dlineage, Source source, bool protectionStar)
        {
            if (source != null && dlineage != null && dlineage.Relation != null)
            {
                var allRels = GetAllRelationDataFlow(dlineage);
                var rels = allRels.Where(r => r.Equals(source));
                if (protectionStar)
                {
                    var validatedRels = new List<Relation>();
                    foreach (var rel in rels)
                    {
                        var s = rel.Source.FirstOrDefault(source);
                        if (s != null && !s.IsSqlStar)
                        {
                            validatedRels.Add(rel);
                        }
                    }
                    return validatedRels;
                }
                else
                    return rels;
            }

            return null;
        }

        /// <summary>
        /// Returns the first data-flow relation whose target equals target, or null when there is
        /// none or an argument is null.
        /// </summary>
        private Relation GetRelationWhithTarget(Dlineage dlineage, Target target)
        {
            if (target != null && dlineage != null && dlineage.Relation != null)
            {
                var rels = GetAllRelationDataFlow(dlineage).Where(r => r.Target.Equals(target));
                if (rels.Count() > 0)
                    return rels.ToList()[0];
            }

            return null;
        }

        /// <summary>
        /// Resolves an XML id pair to a column in Columns: the column's id must equal id and its
        /// table's id must equal parent_id. Returns null when nothing matches.
        /// </summary>
        private Model.Column FindColumnById(string id, string parent_id)
        {
            return Columns.Where(col => col.Id.Equals(id) && col.Table.Id.Equals(parent_id)).FirstOrDefault();
        }

        /// <summary>
        /// Registers each XML column under tbl and keeps the XML id, so that relations can later
        /// resolve the column by its id and the table's id.
        /// </summary>
        private void AddColumnsToTable(Model.Table tbl, IEnumerable<Xml.Column> columns)
        {
            foreach (var col in columns)
            {
                lstColumns.Add(new Model.Column(col.Name, tbl, col.Id));
            }
        }

        /// <summary>
        /// Entry point: runs the analyzer, deserializes its XML and fills the model lists. Failures
        /// up to deserialization are thrown: an InvalidOperationException from the analyzer
        /// constructor is rethrown unchanged, and other exceptions are wrapped in parser
        /// exceptions. An empty XML result returns with nothing added. Failures in the Teradata
        /// alias step and in AppendTables are ignored, and failures while building relations and
        /// positions are only logged, so the call can finish with partial results.
        /// </summary>
        public void ParseSqlRequest(string sqlContent, EDbVendorEnum vendor, bool log = true, bool degradedMode = false, bool allowStarLink = false)
        {

            XmlDataFlow = string.Empty;
            Vendor = vendor;
            DataFlowAnalyzer dfa = null;
            try
            {
                dfa = new DataFlowAnalyzer(sqlContent, vendor.GetEDbVendorByGuduSoft(), allowStarLink);
            }
            catch (InvalidOperationException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                throw new Exception.ParserExceptionInitialize(this, ex);
            }

            if (dfa == null)
            {
                throw new Exception.ParserExceptionNullValue(this);
            }

            StringBuilder error = new StringBuilder();

            //Step 2 : Try to parse
            try
            {
                XmlDataFlow = dfa.generateDataFlow(error);
            }
            catch (System.Exception e)
            {
                //If this step fail throw a new exception
                throw new Exception.ParserException("Erreur lors de l'execution de la méthode : DataFlowAnalyzer.generateDataFlow", e);
            }

            // Errors reported through the builder count as failure even when XML was produced.
            if (error.Length > 0)
            {
                throw new Exception.ParserException("Erreur après l'execution de la méthode : DataFlowAnalyzer.generateDataFlow. Message d'information : " + error.ToString());
            }

            if (string.IsNullOrEmpty(XmlDataFlow))
            {
                return;
            }

            //Step 3 : Deserialize
            Xml.Dlineage xmlResult = null;

            try
            {
                var serializer = new XmlSerializer(typeof(Dlineage));
                using (var reader = new StringReader(XmlDataFlow))
                {
                    xmlResult = (Xml.Dlineage)serializer.Deserialize(reader);
                }
            }
            catch (InvalidOperationException ex)
            {
                throw new Exception.ParserException("Erreur lors de la désérialisation du résultat du parser.", ex);
            }
            catch (System.Exception ex)
            {
                throw new Exception.ParserException("Erreur divers dans le processus de désérialisation du résultat du parser." , ex);
            }


            if (xmlResult != null)
            {
                //Step 4 : Création des éléments
                try
                {
                    // The alias repair runs before AppendTables so that the rewritten names are
                    // the ones registered.
                    if (vendor == EDbVendorEnum.TeraData)
                        CheckFackTableWithAlias(xmlResult);
                }
                catch (System.Exception)
                {
                }

                try
                {
                    AppendTables(xmlResult); // Ajout des tables
                }
                catch (System.Exception)
                {

                }

                try
                {
                    // Relations are resolved against the columns registered by AppendTables, and
                    // positions are assigned to the relations built here, so this order matters.
                    AppendColumnRelations(xmlResult, allowStarLink); // Ajout des colonnes sources et desintination et leur relations
                    CreatePositionColumn(xmlResult);
                }
                catch (System.Exception ex)
                {
                    Logger.Error(ex, "Not possible creation relation in parser");
                }


            }
        }

        public void CreatePositionColumn(Xml.Dlineage xmlResult)
        {
            var regexPositionString = @"\[\s*(?<line>\d+)\s*,\s*(?<firstCharacter>\d+)\s*\]";
            var listRelPosition = new List<Tuple<int, int, Model.Relation>>();
            var rgx = new Regex(regexPositionString);
            foreach (var relation in xmlResult.Relation)
            {
                Model.Relation relationInResultList;
                var cordinate = relation.Target.Coordinate;
                if (relation.Target.Coordinate != null)
                {
                    // If the coordinate does not match the pattern, TryParse leaves line and
                    // character at 0, so that relation sorts first.
                    int.TryParse(rgx.Match(cordinate).Groups["line"].Value, out int line);
                    int.TryParse(rgx.Match(cordinate).Groups["firstCharacter"].Value, out int firstCharacter);
                    relationInResultList = lstRelations.FirstOrDefault(r => r.Target.Name == relation.Target.Column && relation.Source?.FirstOrDefault(rs => rs.Column == r?.Source?.Name) != null);
                    if(relationInResultList != null)
                    {
                        //one relation could have multiples coordinates
                        var position = new Tuple<int, int, Model.Relation>(line, firstCharacter, relationInResultList);
                        if (!listRelPosition.Any(t => t.Item3.Equals(relationInResultList)))
                            listRelPosition.Add(position);
                    }
                }
            }
            listRelPosition.Sort(Comparison);
            var cpt = 0;
            foreach (var tuple in listRelPosition)
            {
                cpt++;
                var relation = lstRelations.FirstOrDefault(r => r.Equals(tuple.Item3));
                if(relation != null)
                    relation.Target.Position = cpt;
            }
        }

        /// <summary>
        /// Sort comparer: the earlier line comes first, and on the same line the earlier character
        /// comes first.
        /// </summary>
        private int Comparison(Tuple<int, int, Model.Relation> x, Tuple<int, int, Model.Relation> y)
        {
            if (x.Item1 < y.Item1)
                return -1;
            if (x.Item1 == y.Item1 && x.Item2 < y.Item2)
                return -1;

            return 1;

        }
    }

}

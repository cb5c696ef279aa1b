/*
 * Turns SQL text into table, column and relation lists. An external data-flow analyzer produces
 * lineage XML, which is deserialized and then walked. Tables, views and result sets are registered
 * first with their XML ids, because relation building looks up columns by column id plus owning
 * table id. Relations are built by following each data-flow chain to its final targets, and their
 * target columns are then numbered by where they appear in the SQL. All steps fill the shared
 * lstTables, lstColumns and lstRelations lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using NLog;
using SQLParser.DataFlow.Xml;
using SQLParser.Exception;
using SQLParser.Model;
using dataFlowAnalyzer;

namespace SQLParser.DataFlow
{
	public class DataFlowParser : AbstractParser, IParser
	{
		#region private variables

		private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
		#endregion

		#region Members

		/// <summary>
		/// Statement type reported by the analyzer. It is assigned only at the end of a parse that
		/// produced non-empty XML.
		/// </summary>
		public gudusoft.gsqlparser.ESqlStatementType SqlStatementType;

		/// <summary>
		/// Raw lineage XML from the last parse, cleared at the start of each call.
		/// </summary>
		private string XmlDataFlow { get; set; }

		#endregion

		#region Private Functions

		/// <summary>
		/// For each table without an alias, looks for another table whose alias equals its name,
		/// ignoring case, and copies that table's name and alias. For example, an unaliased "T1"
		/// plus "ORDERS" aliased "t1" turns the first into ORDERS/t1. Only the first such match is
		/// applied, then the loop stops.
		/// </summary>
		private void CheckFackTableWithAlias(Dlineage xmlResult)
		{
			if (xmlResult.Table != null)
			{
				foreach (Xml.Table possibleAlias in xmlResult.Table.Where(t => string.IsNullOrEmpty(t.Alias)))
				{
					Xml.Table aliasedTable = xmlResult.Table.Where(t => !string.IsNullOrEmpty(t.Alias) && t.Alias.Equals(possibleAlias.Name, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
					if (aliasedTable != null)
					{
						possibleAlias.Name = aliasedTable.Name;
						possibleAlias.Alias = aliasedTable.Alias;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Registers XML tables, views and result sets with their XML ids and columns. Tables are
		/// added only when not already in lstTables. Views and result sets are added only when they
		/// carry columns, and with no duplicate check.
		/// </summary>
		private void AppendTables(Dlineage dlineage)
		{
			if (dlineage.Table != null)
			{
				foreach (Xml.Table xmlTable in dlineage.Table)
				{
					var table = GenerateTableByName(xmlTable.Name, xmlTable.Alias ?? string.Empty);
					table.Id = xmlTable.Id;

					if (xmlTable.Column != null)
					{
						AddColumnsToTable(table, xmlTable.Column);
					}
					if (!lstTables.Contains(table))
					{
						lstTables.Add(table);
					}
				}
			}

			if (dlineage.View != null)
			{
				foreach (View xmlView in dlineage.View)
				{
					var view = GenerateTableByName(xmlView.Name);
					view.IsView = true;
					view.Id = xmlView.Id;
					if (xmlView.Column != null)
					{
						AddColumnsToTable(view, xmlView.Column);
						lstTables.Add(view);
					}
				}
			}

			if (dlineage.Resultset != null)
			{
				foreach (Resultset xmlResultSet in dlineage.Resultset)
				{
					var resultSet = GenerateTableByName(xmlResultSet.Name);
					resultSet.IsResultSet = true;
					resultSet.Id = xmlResultSet.Id;
					if (xmlResultSet.Column != null)
					{
						AddColumnsToTable(resultSet, xmlResultSet.Column);
						lstTables.Add(resultSet);
					}

				}
			}
		}

		/// <summary>
		/// Keeps data-flow relations plus constant relations that have sources. A null lineage or
		/// relation list yields an empty list rather than null.
		/// </summary>
		private IEnumerable<Xml.Relation> GetAllRelationDataFlow(Dlineage dlineage)
		{
			if (dlineage != null && dlineage.Relation != null)
			{
				return dlineage.Relation.Where(r => r.IsDataFlow || (r.IsConstant && r.Source != null)).ToList();
			}
			else
			{
				return new List<Xml.Relation>();
			}
		}

		/// <summary>
		/// Collects relations matched to the target through Xml.Relation.Equals, then recursively
		/// those matched to each one's own target.
		/// </summary>
		private IEnumerable<Xml.Relation> GetAllRelationDataFlow(Dlineage dlineage, Target target)
		{
			List<Xml.Relation> r = new List<Xml.Relation>();

			foreach (Xml.Relation rel in GetAllRelationDataFlow(dlineage).Where(rel => rel.Equals(target)))
			{
				r.Add(rel);
				r.AddRange(GetAllRelationDataFlow(dlineage, rel.Target));
			}

			return r;
		}

		/// <summary>
		/// Constant sources become columns of a synthetic CONSTANT table, and so do
		/// CURRENT_TIMESTAMP sources. Other sources are looked up by id, so AppendTables must run
		/// first.
		/// </summary>
		private void AppendColumnRelations(Dlineage dlineage)
		{

			if (dlineage.Relation != null)
			{
				foreach (Xml.Relation dataFlowRelation in GetAllRelationDataFlow(dlineage).ToList())
				{
					if (dataFlowRelation.IsConstant)
					{


						Model.Table t = new Model.Table("CONSTANT");

						foreach (Source src in dataFlowRelation.Source)
						{
							if (src.Value != null)
							{
								Model.Column column = new Model.Column(src.Value, t);
								CreateRelation(dlineage, column, dataFlowRelation.Target);
							}
						}
					}
					else
					{
						if (dataFlowRelation.Source != null)
						{


							foreach (Source src in dataFlowRelation.Source)
							{

								Model.Column column;
								if (src.Column.Contains("CURRENT_TIMESTAMP"))
								{
									Model.Table t = new Model.Table("CONSTANT");
									column = new Model.Column("CURRENT_TIMESTAMP", t);

								}
								else
								{
									// Null when the id pair is not registered; the relation is
									// still created with that null source.
									column = FindColumnById(src.Id, src.Parent_id);
								}

								CreateRelation(dlineage, column, dataFlowRelation.Target);
							}
						}
					}
				}

				// Remove Target *
				if (Relations.Where(r => r.Target != null & r.Source != null && r.Target.IsSqlStar).Any())
				{
					// Star targets are dropped only when some non-star target exists, and only for
					// tables that also receive a non-star relation. A star that is the only target
					// of its table stays.
					if (Relations.Where(r => r.Target != null && !r.Target.IsSqlStar).Any())
					{
						var listTableValide = Relations.Where(r => r.Target != null & r.Source != null && !r.Target.IsSqlStar).Select(r => r.Target.Table).Distinct();
						lstRelations.RemoveAll(r => (r.Target != null & r.Source != null && r.Target.IsSqlStar) && listTableValide.Contains(r.Target.Table));
					}
				}
			}
		}

		/// <summary>
		/// Links the source to every end of the chain that starts at target. A target column not
		/// registered by id is replaced by a new column in a result-set table named after the
		/// target's parent, so the relation still has a named target.
		/// </summary>
		private void CreateRelation(Dlineage dlineage, Model.Column source, Target target)
		{
			foreach (Target t in GetNextTargets(dlineage, target))
			{
				Model.Relation r;
				Model.Column targetColumn = FindColumnById(t.Id, t.Parent_id);
				if (targetColumn == null)
				{
					Model.Table tbl = new Model.Table(t.Parent_name);
					tbl.IsResultSet = true;
					targetColumn = new Model.Column(t.Column, tbl);
					r = new Model.Relation(targetColumn, source);
				}
				else
				{
					r = new Model.Relation(targetColumn, source);
				}
				if (!lstRelations.Contains(r) && (r.Source != null | r.Target != null))
				{
					lstRelations.Add(r);
				}
			}
		}

		private IEnumerable<Target> GetNextTargets(Dlineage dlineage, Target lastValidTarget)
		{
			return GetNextTargets(dlineage, lastValidTarget, new List<Target>());
		}

		/// <summary>
		/// Depth-first walk: relations matched to the current target lead on to their own targets
		/// until none remain, and those leaves are returned. For example, a chain A to B to C
		/// returns C, and A with no follow-up returns A itself. The path list holds only the
		/// current branch, which stops cycles while still letting other branches pass through the
		/// same target.
		/// </summary>
		private IEnumerable<Target> GetNextTargets(Dlineage dlineage, Target lastValidTarget, List<Target> path)
		{
			path.Add(lastValidTarget);
			var relations = GetRelationWhereTargetEqualsSource(dlineage, lastValidTarget)?.Where(r => !path.Contains(r.Target)).ToList();

			if (relations != null && relations.ToList().Any())
			{
				List<Target> targets = new List<Target>();
				foreach (Xml.Relation relation in relations)
				{
					targets.AddRange(GetNextTargets(dlineage, relation.Target, path));
				}
				path.RemoveAt(path.Count - 1);
				return targets;
			}
			else
			{
				path.RemoveAt(path.Count - 1);
				return new List<Target> { lastValidTarget };
			}
		}

		private IEnumerable<Xml.Relation> GetRelationWhereTargetEqualsSource(Dlineage dlineage, Target target)
		{
			return GetRelationWhereTargetEqualsSource(dlineage, target, true);
		}

		/// <summary>
		/// With protectionStar, relations whose target is a SQL star are skipped unless that target
		/// resolves to a registered column of a view. Returns null when target, lineage or its
		/// relations are missing, which GetNextTargets treats as a chain end.
		/// </summary>
		private IEnumerable<Xml.Relation> GetRelationWhereTargetEqualsSource(Dlineage dlineage, Target target, bool protectionStar)
		{
			if (target != null && dlineage != null && dlineage.Relation != null)
			{
				if (protectionStar)
				{
					return GetAllRelationDataFlow(dlineage).Where(r => r.Equals(target)).Where(r => !r.Target.IsSqlStar || (FindColumnById(r.Target.Id, r.Target.Parent_id) != null && FindColumnById(r.Target.Id, r.Target.Parent_id).Table.IsView));
				}
				else
				{
					return GetAllRelationDataFlow(dlineage).Where(r => r.Equals(target));
				}
			}
			return null;
		}

		/// <summary>
		/// Both the column id and its table's id must match. The first match wins, and the result
		/// is null when none matches.
		/// </summary>
		private Model.Column FindColumnById(int id, int parent_id)
		{
			return Columns.Where(col => col.Id.Equals(id) && col.Table.Id.Equals(parent_id)).FirstOrDefault();
		}

		private void AddColumnsToTable(Model.Table tbl, IEnumerable<Xml.Column> columns)
		{
			foreach (Xml.Column c in columns)
			{
				lstColumns.Add(new Model.Column(c.Name, tbl, c.Id));
			}
		}

		#endregion

		#region Public Functions

		/// <summary>
		/// Runs analysis, XML generation and deserialization, then tables before relations before
		/// positions. Analyzer construction rethrows InvalidOperationException unchanged and wraps
		/// other errors. Any text written to errorMessage fails the parse, even when XML was
		/// produced.
		/// </summary>
		public void ParseSqlRequest(string sqlContent, EDbVendorEnum vendor, bool log = true, bool degradedMode = false, bool starInRequest = true)
		{
			XmlDataFlow = string.Empty;
			DataFlowAnalyzer dfa = null;
			try
			{
				dfa = new DataFlowAnalyzer(sqlContent, vendor.GetEDbVendorByGuduSoft());
			}
			catch (InvalidOperationException)
			{
				throw;
			}
			catch (System.Exception e)
			{
				throw new SQLParser.Exception.ParserExceptionInitialize(this, e);
			}

			if (dfa == null)
			{
				throw new ParserExceptionNullValue(this);
			}

			StringBuilder errorMessage = new StringBuilder();

			try
			{
				XmlDataFlow = dfa.generateDataFlow(errorMessage);
			}
			catch (System.Exception e)
			{
				throw new SQLParser.Exception.ParserException("Erreur lors de l'execution de la méthode : DataFlowAnalyzer.generateDataFlow", e);
			}

			if (errorMessage.Length > 0)
			{
				throw new SQLParser.Exception.ParserException("Erreur après l'execution de la méthode : DataFlowAnalyzer.generateDataFlow. Essage d'information : " + errorMessage.ToString());
			}

			// With no XML there is nothing to add, and SqlStatementType keeps its previous value.
			if (string.IsNullOrEmpty(XmlDataFlow))
			{
				return;
			}

			Dlineage xmlResult = null;

			try
			{
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(Dlineage));
				using (StringReader reader = new StringReader(XmlDataFlow))
				{
					xmlResult = (Dlineage)xmlSerializer.Deserialize(reader);
				}
			}
			catch (InvalidOperationException e)
			{
				throw new SQLParser.Exception.ParserException("Erreur lors de la désérialisation du résultat du parser.", e);
			}
			catch (System.Exception e)
			{
				throw new SQLParser.Exception.ParserException("Erreur divers dans le processus de désérialisation du résultat du parser.", e);
			}

			if (xmlResult != null)
			{
				try
				{
					// Protection for tableName with specific Alias
					if (Vendor == EDbVendorEnum.TeraData)
					{
						CheckFackTableWithAlias(xmlResult);
					}
				}
				catch (System.Exception) { }
				// Failures in the alias and table steps are ignored. Relation and position
				// failures are logged and not rethrown.
				try
				{
					AppendTables(xmlResult);
				}
				catch (System.Exception) { }
				try
				{
					AppendColumnRelations(xmlResult);
					CreatePositionColumn(xmlResult);
				}
				catch (System.Exception e)
				{
					Logger.Error(e, "Not possible creation relation in parser");
				}
			}

			SqlStatementType = dfa.SqlStatementType;


		}

		public void CreatePositionColumn(Dlineage xmlResult)
		{
			string pattern = @"\(\s*(?<line>\d+)\s*,\s*(?<firstCharacter>\d+)\s*\)";

			List<Tuple<int, int, Model.Relation>> lstPosition = new List<Tuple<int, int, Model.Relation>>();

			Regex reg = new Regex(pattern);


			foreach (Xml.Relation relation in xmlResult.Relation)
			{
				string ec = relation.Target.Coordinate;

				if (ec != null)
				{
					int lineTarget;
					int.TryParse(reg.Match(ec).Groups["line"].Value, out lineTarget);

					int firstCharacterTarget;
					int.TryParse(reg.Match(ec).Groups["firstCharacter"].Value, out firstCharacterTarget);

					Model.Relation relationInResultList = lstRelations.FirstOrDefault(r => r.Target.Name == relation.Target.Column
																		&& relation.Source?.FirstOrDefault(rs => rs.Column == r?.Source?.Name) != null);
					if (relationInResultList != null)
					{
						Tuple<int, int, Model.Relation> ti = new Tuple<int, int, Model.Relation>(lineTarget, firstCharacterTarget, relationInResultList);

						if (!lstPosition.Any(t => t.Item3.Equals(relationInResultList)))
						{
							lstPosition.Add(ti);
						}
					}
				}
			}
			lstPosition.Sort(Comparison);

			int relationPosition = 0;
			foreach (Tuple<int, int, Model.Relation> tuple in lstPosition)
			{
				relationPosition++;
				// Numbering follows the sorted order and is written on each relation's target
				// column.
				Model.Relation r = lstRelations.FirstOrDefault(rl => rl.Equals(tuple.Item3));
				if (r != null)
				{
					r.Target.Position = relationPosition;
				}
			}
		}

		/// <summary>
		/// Orders by line, then by character. For example, (3,10) against (3,5) returns 1, so (3,5)
		/// sorts first.
		/// </summary>
		private int Comparison(Tuple<int, int, Model.Relation> x, Tuple<int, int, Model.Relation> y)
		{
			if (x.Item1 < y.Item1)
			{
				return -1;
			}
			else if (x.Item1 == y.Item1 && x.Item2 < y.Item2)
			{
				return -1;
			}

			return 1;
		}

		#endregion
	}
}

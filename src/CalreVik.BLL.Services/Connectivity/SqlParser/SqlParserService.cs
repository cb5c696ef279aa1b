/*
 * Turns SQL text into cartography elements by running a new CalreVikParser on each call and
 * mapping what it finds. Each relation is mapped to a target ColumnElement, linked to its source
 * column when that source is not a constant. Parsed tables become TableElements, which are
 * resolved against a known DatabaseElement where possible. For stored procedures, the input and
 * output tables are attached to a given StoredProcedureElement rather than returned. Apart from
 * the logger, the only state is _noDatabaseUsing, which is fixed at construction and read only
 * while building source columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using SQLParser;
using SQLParser.CalreVik;
using NLog;

namespace CalreVik.BLL.Services.Connectivity.SqlParser
{
    public class SqlParserService : ISqlParserService
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// When true, a source column whose base is neither resolved against a known database nor
        /// split into two parts gets an empty database name instead of the base name; the
        /// parameterless constructor leaves it false.
        /// </summary>
        private bool _noDatabaseUsing;

        public SqlParserService()
        {
        }

        public SqlParserService(bool noDatabaseUsing)
        {
            _noDatabaseUsing = noDatabaseUsing;
        }

        /// <summary>
        /// The vendor comes from the dbType string. The result holds one ColumnElement per relation
        /// with a named target, followed by any stored procedures the parser collected.
        /// </summary>
        public IEnumerable<ICartographyElement> Parsing(string request, string dbType, DatabaseElement databaseElement,
            bool allowStarLink = false)
        {
            EDbVendorEnum vendor = dbType.GetEdbVendorByType();
            CalreVikParser parser = new CalreVikParser();
            parser.ParseSqlRequest(request, vendor, true, false, allowStarLink);
            return CreateCartographyElementsFromParser(parser, request, databaseElement, vendor);
        }

        /// <summary>
        /// Unlike Parsing, the last parse flag is always true here, and the result contains only
        /// tables, not column relations.
        /// </summary>
        public IEnumerable<TableElement> ParsingForTable(string request, string dbType, DatabaseElement databaseElement)
        {
            EDbVendorEnum vendor = dbType.GetEdbVendorByType();
            CalreVikParser parser = new CalreVikParser();
            parser.ParseSqlRequest(request, vendor, true, false, true);
            return CreateCartographyElementsFromParserTable(parser, databaseElement);
        }

        /// <summary>
        /// Fonction de transformation d'un objet CalreVikParser avec schema et bases récupérés depuis la bdd réelle en liste des éléments cartographie
        /// </summary>
        /// <param name="parser">parser analysé</param>
        /// <param name="databaseElement">élément BDD</param>
        /// <returns></returns>
        private IEnumerable<TableElement> CreateCartographyElementsFromParserTable(CalreVikParser parser,
            DatabaseElement databaseElement)
        {
            return CreateTableElementList(parser.Tables.ToList(), databaseElement);
        }

        /// <summary>
        /// Fonction de transformation des relations sql en relations cartographie
        /// </summary>
        /// <param name="relations">relations issues du parser sql</param>
        /// <param name="databaseElement">element database pour récupérer schema et bases réelles</param>
        /// <returns></returns>
        private IEnumerable<ICartographyElement> CreateICartographyElementAfterAnalyze(
            IEnumerable<SQLParser.Model.Relation> relations, DatabaseElement databaseElement, string request, EDbVendorEnum vendor)
        {
            // Relations whose target is null or has an empty name produce nothing; a relation with
            // no source still yields its target column, just with no linked source.
            List<ICartographyElement> list = new List<ICartographyElement>();
            foreach (SQLParser.Model.Relation relation in relations)
            {
                ColumnElement sourceColumn = null;
                if (relation.Source != null)
                {
                    
                    // Names are stripped of surrounding single quotes and then of backticks, so
                    // "`col`" becomes "col"; "`'col'`" only loses its backticks and stays "'col'".
                    sourceColumn = new ColumnElement
                    {
                        Name = relation.Source.Name.Trim('\'').Trim('`'),
                        TableOrView = new TableElementBase
                        {
                            Name = relation.Source.Table?.Name.Trim('\'').Trim('`'), 
                        }
                    };
                    // split is null when the relation has no base; a base such as "sales.dbo"
                    // gives two parts.
                    string[] split = relation.Source.Base?.Name.Split('.');
                    // The known database is used only when the base is absent or has one part; a
                    // null database or a base of two or more parts falls to the else branch.
                    if (databaseElement != null && (split == null || split.Length == 1))
                    {
                        // With exactly one schema and no base, the database's own schema instance
                        // is reused, and its Database is set on that shared object.
                        if (databaseElement.Schemata.Count == 1 && string.IsNullOrEmpty(relation.Source.Base?.Name))
                        {
                            SchemaElement schema = databaseElement.Schemata.FirstOrDefault();
                            sourceColumn.TableOrView.Schema = schema;
                            sourceColumn.TableOrView.Schema.Database = databaseElement;
                        }
                        else
                        {
                            // Otherwise a new schema is tied to the known database, named after
                            // the trimmed base, or left null when there is no base.
                            sourceColumn.TableOrView.Schema = new SchemaElement
                            {
                                Name = relation.Source.Base?.Name.Trim('\'').Trim('`'),
                                Database = databaseElement
                            };
                        }
                    }
                    else
                    {
                        // Example: base "sales.dbo" gives database "sales", schema "dbo" and
                        // Technology set to the vendor name. A three-part base goes to the inner
                        // else, where the whole base becomes both schema and database name.
                        sourceColumn.TableOrView.Schema = new SchemaElement
                        {
                            Database = new DatabaseElement()
                        };
                        if (split != null && split.Count() == 2)
                        {
                            sourceColumn.TableOrView.Schema.Name = split[1].Trim('\'').Trim('`');
                            sourceColumn.TableOrView.Schema.Database.Name = split[0].Trim('\'').Trim('`');
                            sourceColumn.TableOrView.Schema.Database.Technology = vendor.ToString();
                        }
                        else
                        {
                            sourceColumn.TableOrView.Schema.Name = relation.Source.Base?.Name.Trim('\'').Trim('`');
                            sourceColumn.TableOrView.Schema.Database.Name = _noDatabaseUsing
                                ? string.Empty
                                : relation.Source.Base?.Name.Trim('\'').Trim('`');
                        }
                    }

                    // Constant sources are flagged here so that they are not linked to the target
                    // further down.
                    if (relation.Source.IsConstant)
                    {
                        sourceColumn.IsConstant = true;
                    }
                }

                if (relation.Target != null && !string.IsNullOrEmpty(relation.Target.Name))
                {
                    ColumnElement targetColumn = new ColumnElement()
                    {
                        Name = relation.Target.Name.Trim('\'').Trim('`'),
                        PositionNumber = relation.Target.Position,
                        TableOrView = new TableElementBase()
                        {
                            Name = relation.Target?.Table?.Name,
                        }
                    };
                    // Only for SQL Server does a two-part base split, with "sales.dbo" giving
                    // schema "dbo"; other vendors keep the whole base as the schema name.
                    string[] split = relation.Target.Base?.Name.Split('.');
                    if (vendor == EDbVendorEnum.SqlServer && split != null && split.Count() == 2)
                    {
                        targetColumn.TableOrView.Schema = new SchemaElement()
                        {
                            Name = split[1].Trim('\'').Trim('`'),
                        };
                    }
                    else
                    {
                        targetColumn.TableOrView.Schema = new SchemaElement()
                        {
                            Name = relation.Target.Base?.Name
                        };
                    }
                    
                    // A known database replaces the schema set above but keeps its name, so the
                    // schema part of a two-part SQL Server base is kept.
                    if (databaseElement != null)
                    {
                        if (databaseElement.Schemata.Count == 1 && string.IsNullOrEmpty(relation.Target.Base?.Name))
                        {
                            SchemaElement schema = databaseElement.Schemata.FirstOrDefault();
                            targetColumn.TableOrView.Schema = schema;
                            targetColumn.TableOrView.Schema.Database = databaseElement;
                        }
                        else
                        {
                            targetColumn.TableOrView.Schema = new SchemaElement
                            {
                                Name = targetColumn.TableOrView.Schema.Name,
                                Database = databaseElement
                            };
                        }
                    }
                    else
                    {
                        // With no known database, the name comes from the base: for SQL Server
                        // "sales.dbo" gives "sales"; otherwise the whole base is used, so "HR"
                        // names both schema and database.
                        targetColumn.TableOrView.Schema.Database = new DatabaseElement();
                        if (vendor == EDbVendorEnum.SqlServer && split != null && split.Count() == 2)
                        {
                            targetColumn.TableOrView.Schema.Database.Name = split[0].Trim('\'').Trim('`');
                        }
                        else
                        {
                            targetColumn.TableOrView.Schema.Database.Name = relation.Target.Base?.Name;
                        }
                    }

                    // The "RESULT SET COLUMNS" test below is case-insensitive because the table
                    // name is uppercased first.
                    if (relation.Target.Table != null)
                    {
                        // CalreVik sert ici à traiter toutes les colonnes de type constantes qui créent des relations et à les traiter uniquement 
                        // si elles se logent dans des tables qui ne seront pas cartographiées, comme des Result Set. Les constantes dans une insertion, par exemple, peuvent poser éventuellement problème
                        // mais sont bien plus certainement un besoin
                        if (!relation.Target.Table.Name.ToUpper().Contains("RESULT SET COLUMNS") &&
                            relation.Target.IsConstant)
                        {
                            targetColumn.IsConstant = true;
                        }
                    }
                    else
                    {
                        // A target without a table is still kept; only the request is logged, at
                        // debug level, on the following line.
                        Logger.Debug("The table of the target was null, the request will follow in the next log line");
                        Logger.Debug(request);
                    }

                    // Constant sources are left unlinked, so a target fed only by a literal has no
                    // source element.
                    if (sourceColumn != null && !sourceColumn.IsConstant)
                    {
                        targetColumn.AddElement(sourceColumn);
                    }
                    
                    list.Add(targetColumn);
                }
            }
            return list;
        }

        /// <summary>
        /// No vendor is known here, so default(EDbVendorEnum), the enum's zero value, drives the
        /// vendor-dependent branches and the Technology of two-part sources.
        /// </summary>
        public IEnumerable<ICartographyElement> ParsingTransacSql(string request, DatabaseElement databaseElement)
        {
            CalreVikParser parser = new CalreVikParser();
            parser.ParseTransactSqlRequest(request);
            return CreateCartographyElementsFromParser(parser, request, databaseElement, default(EDbVendorEnum));
        }

        /// <summary>
        /// Returns nothing; the results are added straight onto storedProcedureElement.
        /// </summary>
        public void ParsingStoredProcedureSql(string request, StoredProcedureElement storedProcedureElement,
            DatabaseElement databaseElement)
        {
            CalreVikParser parser = new CalreVikParser();
            parser.ParseStoredProcedureSqlRequest(request);
            AddCartographyElementsFromParserForStoredProcedure(parser, storedProcedureElement, databaseElement);
        }

        private IEnumerable<ICartographyElement> CreateCartographyElementsFromParser(CalreVikParser parser,
            string request,
            DatabaseElement databaseElement, EDbVendorEnum vendor)
        {
            List<ICartographyElement> elements = new List<ICartographyElement>();
            // The guard checks LstRelations, while the mapping reads parser.Relations.
            if (parser.LstRelations.Any())
            {
                var cartographyElementAfterAnalyze = CreateICartographyElementAfterAnalyze(parser.Relations,
                    databaseElement, request, vendor);
                elements.AddRange(cartographyElementAfterAnalyze);
            }

            // Stored procedures are appended after the columns even when no relation was found.
            elements.AddRange(parser.LstStoredProcedures);
            return elements;
        }

        private void AddCartographyElementsFromParserForStoredProcedure(CalreVikParser parser,
            StoredProcedureElement storedProcedureElement,
            DatabaseElement databaseElement)
        {
            // Liste des tables en entrée de la procédure stockée
            if (parser.LstTablesSrc.Any())
            {
                // Input tables are added as sources and output tables as targets; called
                // procedures are then added as sources too.
                var tableElementList = AddTableElementForStoredProcedure(parser.LstTablesSrc, databaseElement);
                storedProcedureElement.AddSourceElements(tableElementList);
            }

            if (parser.LstTablesTrgt.Any())
            {
                var tableElementList = AddTableElementForStoredProcedure(parser.LstTablesTrgt, databaseElement);
                storedProcedureElement.AddTargetElements(tableElementList);
            }

            // S'il ya  une procédure stockée appellée
            storedProcedureElement.AddSourceElements(parser.LstStoredProcedures);
        }

        private List<TableElement> AddTableElementForStoredProcedure(List<SQLParser.Model.Table> tables,
            DatabaseElement databaseElement)
        {
            // Liste en retour (objets stockés pour ce noeud en base de données)
            List<TableElement> listNodes = new List<TableElement>();
            foreach (var table in tables)
            {
                // Names starting with "#" (temporary tables) or "@" (table variables) are skipped
                // after trimming whitespace.
                if (!table.Name.Trim().StartsWith("#") && !table.Name.Trim().StartsWith("@"))
                {
                    // A resolved table is the existing instance from the database; an unresolved
                    // one becomes a new TableElement carrying only its name.
                    TableElement elementInDatabase = FindTableElementInDatabaseElement(table, databaseElement);
                    if (elementInDatabase != null)
                    {
                        listNodes.Add(elementInDatabase);
                    }
                    else
                    {
                        listNodes.Add(new TableElement
                        {
                            Name = table.Name
                        });
                    }
                }
            }

            return listNodes;
        }

        private TableElement FindTableElementInDatabaseElement(SQLParser.Model.Table table,
            DatabaseElement databaseElement)
        {
            // Without a database nothing can be resolved, so callers fall back to a bare
            // TableElement.
            if (databaseElement != null)
            {
                // On cherche parmis les schémas de la base de données la table
                foreach (var schema in databaseElement.Schemata)
                {
                    // Possibilité que la requête ne soit pas le nom complet avec un schéma
                    if (table.Base == null || table.Base.Name.ToUpper() == schema.Name.ToUpper())
                    {
                        foreach (var tableElement in schema.Tables)
                        {
                            if (tableElement.Name.ToUpper() == table.Name.ToUpper())
                            {
                                // The found instance is changed in place to point at the schema it
                                // was found in.
                                tableElement.Schema = schema;
                                return tableElement;
                            }
                        }
                    }
                }
            }

            return null;
        }

        private List<TableElement> CreateTableElementList(List<SQLParser.Model.Table> tables,
            DatabaseElement databaseElement)
        {
            // Liste en retour (objets stockés pour ce noeud en base de données)
            List<TableElement> listNodes = new List<TableElement>();

            foreach (var table in tables)
            {
                // Same filter as for stored procedures, plus names starting with "RESULT"; that
                // prefix test is case-sensitive, so "result_x" is kept.
                if (!table.Name.Trim().StartsWith("#") && !table.Name.Trim().StartsWith("@") &&
                    !table.Name.Trim().StartsWith("RESULT"))
                {
                    TableElement elementInDatabase = FindTableElementInDatabaseElement(table, databaseElement);
                    if (elementInDatabase != null)
                    {
                        listNodes.Add(elementInDatabase);
                    }
                    else
                    {
                        listNodes.Add(new TableElement()
                        {
                            Name = table.Name
                        });
                    }
                }
            }

            return listNodes;
        }
    }
}

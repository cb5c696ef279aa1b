/*
 * Turns SQL text into cartography elements by running CalreVikParser and mapping its output.
 * Parsing and ParsingTransacSql both return column elements built from the parser's relations,
 * followed by the stored procedures the parser found. ParsingStoredProcedureSql instead fills a
 * given StoredProcedureElement with source tables, target tables and called procedures. When a
 * DatabaseElement is passed, schemas and tables are matched against it, and the matched objects
 * get their Schema or Database links set, so the passed structure is changed. Without one,
 * placeholder schema and database elements are created from the names the parser reports.
 */
using CalreVik.Connectivity.Models.Cartography.Elements; 
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using NLog; 
using SQLParser; 
using SQLParser.CalreVik; 
using SQLParser.Model;
using System;
using System.Collections.Generic; 
using System.Linq;

namespace CalreVik.Framework.SqlParser
{



  public class SqlParserService : ISqlParserService
  {
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Génère les éléments techniques Métacartographie en fonction d'une requête transmise
    /// </summary>
    public IEnumerable<ICartographyElement> Parsing(string request, string dbType, DatabaseElement databaseElement)
    {
      var edbVendorEnum = DbVendorExtension.GetEdbVendorByType(dbType);
      var parser = new CalreVikParser();
      // The boolean flags are passed as the parser expects them; their meaning lives in
      // CalreVikParser.
      parser.ParseSqlRequest(request, edbVendorEnum, true, false, true);
      return CreateCartographyElementsFromParser(parser, request, databaseElement);
      
    }

    /// <summary>
    /// Builds one target ColumnElement for each relation that has a named target, and links its
    /// source column as a child when the source exists and is not a constant. Relations without a
    /// target are skipped, even when a source element was already built for them.
    /// </summary>
    private IEnumerable<ICartographyElement> CreateICartographyElementAfterAnalyze(
      IEnumerable<Relation> relations, DatabaseElement databaseElement, string request)
    {
      var lstCartographyElements = new List<ICartographyElement>();
      foreach (var relation in relations)
      {
        ColumnElement sourceElement = null;
        if (relation.Source != null)
        {
          // Surrounding single quotes are trimmed from the name, so 'amount' becomes amount.
          sourceElement = new ColumnElement
          {
            Name = relation.Source.Name.Trim('\''),
            TableOrView = new TableElementBase {Name = relation.Source.Table?.Name},
          };

          if (databaseElement != null)
          {
            // A source without an explicit schema name is placed in the database's only schema
            // when there is exactly one. With zero or several schemas, or with an explicit name, a
            // new SchemaElement named after the parsed base is made instead. The reused schema
            // object is shared, so setting its Database changes the passed structure.
            if (databaseElement.Schemata.Count == 1 && string.IsNullOrEmpty(relation.Source.Base?.Name))
            {
              var schemaElement = databaseElement.Schemata.FirstOrDefault();
              sourceElement.TableOrView.Schema = schemaElement;
              sourceElement.TableOrView.Schema.Database = databaseElement;
            }
            else
            {
              sourceElement.TableOrView.Schema = new SchemaElement { Name = relation.Source.Base?.Name };
              sourceElement.TableOrView.Schema.Database = databaseElement;
            }
          }
          else
          {
            // With no database given, the placeholder database takes the same name as the schema,
            // both from the parsed base name.
            sourceElement.TableOrView.Schema = new SchemaElement { Name = relation.Source.Base?.Name };
            sourceElement.TableOrView.Schema.Database = new DatabaseElement { Name = relation.Source.Base?.Name };
          }

          // Constant takes priority over star. A constant source keeps its name but is later not
          // linked to the target.
          if (relation.Source.IsConstant)
            sourceElement.IsConstant = true;
          else if (relation.Source.IsSqlStar)
            sourceElement.Name = "*";
        }

        if (relation.Target == null || string.IsNullOrEmpty(relation.Target.Name))
          continue;

        var targetElement = new ColumnElement
        {
          Name = relation.Target.Name.Trim('\''), 
          PositionNumber = relation.Target.Position,
          TableOrView = new TableElementBase { Name = relation.Target?.Table?.Name },
        };

        // This default schema is replaced when a database is given. Otherwise it stays and only
        // gets a placeholder database named after the base.
        targetElement.TableOrView.Schema = new SchemaElement {Name = relation.Target.Base?.Name };

        if (databaseElement != null)
        {
          if (databaseElement.Schemata.Count == 1 && string.IsNullOrEmpty(relation.Target.Base?.Name))
          {
            var schemaElement = databaseElement.Schemata.FirstOrDefault();
            targetElement.TableOrView.Schema = schemaElement;
            targetElement.TableOrView.Schema.Database = databaseElement;
          }
          else
          {
            targetElement.TableOrView.Schema = new SchemaElement { Name = relation.Target.Base?.Name };
            targetElement.TableOrView.Schema.Database = databaseElement;
          }
        }
        else
        {
          targetElement.TableOrView.Schema.Database = new DatabaseElement { Name = relation.Target.Base?.Name };
        }

        if (relation.Target.Table != null)
        {
          // Columns of tables whose name contains RESULT SET COLUMNS, in any letter case, keep
          // their parsed name and are never marked as star or constant.
          if (!relation.Target.Table.Name.ToUpper().Contains("RESULT SET COLUMNS"))
          {
            if (relation.Target.IsSqlStar)
              targetElement.Name = "*";
            else if (relation.Target.IsConstant)
            {
              targetElement.IsConstant = true;
            }
          }
        }
        else
        {
          Logger.Debug("The table of the target was null, the request will follow in the next log line");
          Logger.Debug(request);
        }

        // Only non-constant sources become children, so a target fed by a constant is still
        // returned but carries no source element.
        if (sourceElement != null && !sourceElement.IsConstant)
          targetElement.AddElement(sourceElement);


        lstCartographyElements.Add(targetElement);
      }

      return lstCartographyElements;
    }

    /// <summary>
    /// Génère les éléments techniques Métacartographie en fonction d'une requête transmise
    /// </summary>
    public IEnumerable<ICartographyElement> ParsingTransacSql(string request, DatabaseElement databaseElement)
    {
      var parser = new CalreVikParser();
      parser.ParseTransactSqlRequest(request, true);
      return CreateCartographyElementsFromParser(parser, request, databaseElement);
    }
    /// <summary>
    /// Récupère les informations liées au StoredProcedure et les met dans l'élément de cartographie passé en paramètre.
    /// </summary>
    public void ParsingStoredProcedureSql(string request, StoredProcedureElement storedProcedureElement,
      DatabaseElement databaseElement)
    {
      var parser = new CalreVikParser();
      parser.ParseStoredProcedureSqlRequest(request, true);
      AddCartographyElementsFromParserForStoredProcedure(parser, storedProcedureElement, databaseElement);
    }

    private IEnumerable<ICartographyElement> CreateCartographyElementsFromParser(CalreVikParser parser, string request, DatabaseElement databaseElement)
    {
      var lstCartographyElements = new List<ICartographyElement>();
      // Relation elements are built only when LstRelations has items, and they come before the
      // stored procedures in the returned list.
      if (parser.LstRelations.Any())
      {
        var elems = CreateICartographyElementAfterAnalyze(parser.Relations, databaseElement, request);
        lstCartographyElements.AddRange(elems);
      }

      lstCartographyElements.AddRange(parser.LstStoredProcedures);

      return lstCartographyElements;
    }

    private void AddCartographyElementsFromParserForStoredProcedure(CalreVikParser parser,
      StoredProcedureElement storedProcedureElement, DatabaseElement databaseElement)
    {
      // Source tables go to AddSourceElements and target tables to AddTargetElements. Procedures
      // found by the parser are added as sources as well.
      if (parser.LstTablesSrc.Any())
      {
        var elems = AddTableElementForStoredProcedure(parser.LstTablesSrc, databaseElement);
        storedProcedureElement.AddSourceElements(elems);
      }

      if (parser.LstTablesTrgt.Any())
      {
        var elems = AddTableElementForStoredProcedure(parser.LstTablesTrgt, databaseElement);
        storedProcedureElement.AddTargetElements(elems);
      }

      storedProcedureElement.AddSourceElements(parser.LstStoredProcedures);
    }

    private List<TableElement> AddTableElementForStoredProcedure(List<Table> tables, DatabaseElement databaseElement)
    {
      var lstCartographyElements = new List<TableElement>();
      foreach (var table in tables)
      {
        //we don't want to analyse temporary Table.
        if (table.Name.Trim().StartsWith("#") || table.Name.Trim().StartsWith("@"))
          continue;

        // A match returns the database's own TableElement instance, so the same object can appear
        // in both the source and target lists.
        var tableElement = this.FindTableElementInDatabaseElement(table, databaseElement);

        //if the table isn't found in the database Element, we create a new table element that only have the name information.
        if (tableElement != null) lstCartographyElements.Add(tableElement);
        else
        {
          lstCartographyElements.Add(new TableElement
          {
            Name = table.Name
          });
        }
      }

      return lstCartographyElements;
    }

    private TableElement FindTableElementInDatabaseElement(Table table, DatabaseElement databaseElement)
    {
      if (databaseElement != null)
      {
        foreach (var schemaElement in databaseElement.Schemata)
        {
          // A table without a parsed schema matches in every schema, so the first schema in
          // Schemata order that holds a table of that name wins. Names are compared after ToUpper,
          // so Orders matches ORDERS.
          if (table.Base == null || table.Base.Name.ToUpper() == schemaElement.Name.ToUpper())
          {
            foreach (var tableElement in schemaElement.Tables)
            {
              if (tableElement.Name.ToUpper() == table.Name.ToUpper())
              {
                // Sets the found table's Schema link to the matched schema before returning it,
                // which changes the passed structure.
                tableElement.Schema = schemaElement;
                return tableElement;
              }
            }
          }
        }
      }

      // Also returned when no database is given, which makes the caller create a name-only
      // TableElement.
      return null;
    }
  }
}

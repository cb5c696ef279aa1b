/*
 * Turns a dbt project's manifest data into cartography elements. Each node becomes a
 * TreatmentElement keyed by its unique id, each source becomes a TableElement, and the SQL of
 * project models is parsed into column-level TransformationElements. The setters and
 * AnalyseSources have to run before AnalyseNodes, because node analysis reads the technology,
 * project name, path, macro table and source lookup. AnalyseNodes walks dependencies depth-first,
 * so a referenced model already holds a RelationName when a ref() is resolved. SQL comes from the
 * compiled file when one exists; otherwise the raw Jinja is rewritten by regex substitutions, and
 * LinkTreatment then wires the lineage links and returns the root treatments.
 */
using System.Text.RegularExpressions;
using CalreVik.Connectivity.Dbt.Model;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.BLL.Services.Connectivity.SqlParser;

namespace CalreVik.Connectivity.Dbt;
using Core.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using NLog;
using System.IO;
using Newtonsoft.Json.Linq;

/// <summary>
/// Nothing here clears the dictionaries, so entries from earlier calls persist and are reused by
/// later ones.
/// </summary>
public class DbtAnalyzer
{
    /// <summary>
    /// Formatted adapter name passed to the SQL parser and set on each database element; it stays
    /// null until SetTechnology receives non-null metadata.
    /// </summary>
    private string _technology;
    private string _projectPath;
    private string _projectName;

    /// <summary>
    /// Keyed by dbt unique id, which is also the treatment Uid; presence of a key is what stops a
    /// node from being analysed twice.
    /// </summary>
    private Dictionary<string, TreatmentElement> _treatments = new Dictionary<string, TreatmentElement>();
    /// <summary>
    /// Keyed by sourceName.tableName, so that source('a','b') calls can be looked up; each value
    /// carries the relation name as its Uid.
    /// </summary>
    private Dictionary<string, TableElement> _tables = new Dictionary<string, TableElement>();
    /// <summary>
    /// Looked up with the ids that appear in a node's DependsOn.Macros list, or with the bare call
    /// name when none matches.
    /// </summary>
    private Dictionary<string, Macro> _macros = new Dictionary<string, Macro>();
    private readonly SqlParserService _sqlPrser = new SqlParserService();

    /// <summary>
    /// Returns the live Values view of the dictionary, so later analysis calls change what an
    /// earlier result enumerates.
    /// </summary>
    public IEnumerable<TreatmentElement> GetAllTreatment()
    {
        return _treatments.Values;
    }

    public void SetTechnology(Metadata metadata)
    {
        // A null metadata leaves any previously set technology in place.
        if (metadata != null)
        {
            _technology = DataFormatter.GetFormattedTechnologyName(metadata.AdapterType);
        }
    }

    /// <summary>
    /// The project name decides which nodes get SQL parsing and is part of the compiled-file path
    /// built in GetSql; path is the root that holds the compiled folder.
    /// </summary>
    public void SetProjectParameter(string projectName, string path)
    {
        _projectName = projectName;
        _projectPath = path;
    }

    public void SetMacros(Dictionary<string, Macro> macros)
    {
        // Stores the caller's dictionary itself, not a copy.
        _macros = macros;
    }

    /// <summary>
    /// For every parent in ChildMap, ensures that a treatment exists for the parent and for each
    /// child, and adds each child as a target of its parent. Ids that AnalyseNodes never
    /// registered, such as tests, which it skips, get bare treatments holding only the id. The
    /// result holds only the treatments whose id has an empty list in ParentMap, that is, the roots
    /// of the lineage graph.
    /// </summary>
    public Dictionary<string, TreatmentElement> LinkTreatment(RootObject rootObject)
    {
        foreach (KeyValuePair<string, List<string>> item in rootObject.ChildMap)
        {
            TreatmentElement parentTreatment;
            if (!_treatments.ContainsKey(item.Key))
            {
                parentTreatment = new TreatmentElement() { Name = item.Key, Uid = item.Key, InternalIdentifiant = item.Key };
                _treatments.Add(parentTreatment.Uid, parentTreatment);
            }
            else
            {
                parentTreatment = _treatments[item.Key];
            }
            foreach (string child in item.Value)
            {
                TreatmentElement childTreatment;
                if (_treatments.ContainsKey(child))
                {
                    childTreatment = _treatments[child];
                }
                else
                {
                    childTreatment = new TreatmentElement()
                        { Name = child, Uid = child, InternalIdentifiant = child };
                    _treatments.Add(childTreatment.Uid, childTreatment);
                }

                parentTreatment.AddTargetElement(childTreatment);
            }
        }

        // Lazily evaluated, so the Where below enumerates ParentMap again for each treatment.
        // Example: ParentMap {a: [], b: [a]} gives roots {a}.
        IEnumerable<string> parentsMap = rootObject.ParentMap.Where(p => !p.Value.Any()).Select(p => p.Key);

        return _treatments.Where(t => parentsMap.Contains(t.Key)).ToDictionary();
    }


    /// <summary>
    /// Analyse compiled Node
    /// </summary>
    /// <param name="nodes"></param>
    public void AnalyseNodes(Dictionary<string, Node?> nodes)
    {
        // Every node, tests included, serves as an entry point; the early return in AnalyseNode
        // keeps each non-test node analysed only once.
        foreach (KeyValuePair<string, Node> node in nodes)
        {
            AnalyseNodeRecursively(node.Key, node.Value, nodes);
        }
    }

    /// <summary>
    /// Analyses model and seed dependencies before the node itself, so that when the node's ref()
    /// calls are resolved the referenced treatments already exist with their RelationName. Other
    /// dependency kinds are not followed. Recursion still descends into dependencies that were
    /// already analysed; only the early return in AnalyseNode avoids repeating the work.
    /// </summary>
    private void AnalyseNodeRecursively(string nodeName, Node node, Dictionary<string, Node?> nodes)
    {
        if (node.DependsOn != null && node.DependsOn.Nodes != null)
        {
            foreach (string dependency in node.DependsOn.Nodes)
            {
                if (dependency.StartsWith("model.") || dependency.StartsWith("seed."))
                {
                    // Indexing requires every model or seed dependency to be a key of nodes,
                    // otherwise KeyNotFoundException is raised.
                    Node dependencyNode = nodes[dependency];
                    AnalyseNodeRecursively(dependency, dependencyNode, nodes);
                }
            }
        }

        // Test nodes still trigger analysis of their dependencies but get no treatment of their
        // own.
        if (!nodeName.StartsWith("test."))
        {
            AnalyseNode(nodeName, node);
        }
    }

    /// <summary>
    /// Creates and registers the treatment before any parsing. Nodes from other packages, Python
    /// models and nodes whose SQL fails to parse therefore stay in the graph with their relation
    /// name, where ref() lookups can find them.
    /// </summary>
    private void AnalyseNode(string nodeName, Node node)
    {
        if (_treatments.ContainsKey(nodeName))
        {
            return;
        }

        TreatmentElement treatment = new TreatmentElement() { Name = nodeName, Uid = nodeName, InternalIdentifiant = nodeName, ProviderComment = node.Description, Script = node.RawCode, RelationName = node.RelationName };
        _treatments.Add(treatment.Uid, treatment);
        // si ce n est pas le projet
        // si le nom n est pas le meme
        if (node.PackageName != _projectName)
        {
            return;
        }

        // A node without raw code keeps an empty transformation list.
        if (!string.IsNullOrEmpty(node.RawCode))
        {
            try
            {
                FileInfo file = new FileInfo(node.OriginalFilePath);
                // Python models are registered but not parsed.
                if (file.Extension == ".py")
                {
                    return;
                }
                // The compiled SQL is preferred because dbt has already resolved its Jinja; a
                // missing file throws and switches to the fallback below.
                string sql = GetSql(node.OriginalFilePath);
                // remove blanc character on begin and end in sql
                sql = ClearSqlRequest(sql);
                ParsingAndAddTransformation(sql, treatment, node);
            }
            catch (FileNotFoundException)
            {
                // Records the missing file as a warning, then rebuilds SQL from the raw Jinja in a
                // fixed order: source and this first, then ref, then config removal and macro
                // expansion, and tag stripping last. Stripping has to come last because it deletes
                // every {{ word }} expression still unresolved.
                treatment.MessageElements.WarningMessages.Add(new KeyValuePair<string, string>("SqlFileNotFound", node.OriginalFilePath));
                // we have to parse the raw sql and replace all reference by the tableName

                string sql = ApplySourceParameterInSql(node.RawCode, node.RelationName);
                sql = ApplyReferenceParameterInSql(sql);
                sql = ApplyDbtFunctionInSql(sql, node);
                sql = ClearSqlRequest(sql);
                ParsingAndAddTransformation(sql, treatment, node);
            }
        }
    }

    /// <summary>
    /// Builds one TableElement per source, with Uid set to the relation name and a schema and
    /// database built from the definition's names. Dictionary.Add throws ArgumentException when two
    /// sources share the same sourceName.name key.
    /// </summary>
    public void AnalyseSources(Dictionary<string, CalreVik.Connectivity.Dbt.Model.SourceDefinition> sources)
    {
        foreach (var table in sources)
        {
            SourceDefinition sourceDefinition = table.Value;
            TableElement tableElement = new TableElement()
            {
                Name = sourceDefinition.Identifier, Uid = sourceDefinition.RelationName, InternalIdentifiant = sourceDefinition.RelationName, ProviderComment = sourceDefinition.Description,
                Schema = new SchemaElement() { Name = sourceDefinition.Schema, Database = new DatabaseElement() { Name = sourceDefinition.Database, Uid = sourceDefinition.Database, InternalIdentifiant = sourceDefinition.Database } }
            };
            _tables.Add(sourceDefinition.SourceName + "." + sourceDefinition.Name, tableElement);
        }
    }

    private string GetSql(string path)
    {
        // Example: project path /p, project name shop and file models/orders.sql resolve to
        // /p/compiled/shop/models/orders.sql.
        string realPath = Path.Combine(_projectPath, "compiled", _projectName, path);
        if (!File.Exists(realPath))
        {
            throw new FileNotFoundException($"The file at path {realPath} does not exist.");
        }
        return File.ReadAllText(realPath);
    }

    /// <summary>
    /// Parses the SQL against a database built from the node's database and schema. Each returned
    /// column is passed to CreateAndAddTransformation, with the node's alias, or its name when no
    /// alias is set, as the target table name. Any exception, including a parser element that is
    /// not a ColumnElement and so becomes null through the as cast, turns into a
    /// SqlParserServiceParsing warning, so analysis of other models goes on. Transformations added
    /// before the exception stay on the treatment.
    /// </summary>
    private void ParsingAndAddTransformation(string sql, TreatmentElement treatment, Node node)
    {
        try
        {
            DatabaseElement database = new DatabaseElement() { Name = node.Database, Uid = node.Database, Technology = _technology, Schemata = new List<SchemaElement> { new SchemaElement() { Name = node.Schema, Uid = node.Schema } } };
            string alias = node.Alias ?? node.Name;
            foreach (ICartographyElement column in _sqlPrser.Parsing(sql, _technology, database, true))
            {
                ColumnElement columnTarget = column as ColumnElement;
                if (columnTarget.Name == "*")
                {
                    // A star fed by another star, as in select * from x, takes its real column
                    // names from the node's documented columns. Each documented column gets a
                    // target in the star's table and a same-named source in the table of the first
                    // source column.
                    if (columnTarget.GetSourceElements().Any(col => col.Name == "*"))
                    {
                        foreach (var col in node.Columns)
                        {
                            var start = new ColumnElement()
                            {
                                Name = col.Key,
                                TableOrView = columnTarget.TableOrView
                            };
                            var dest = (columnTarget.GetSourceElements().First() as ColumnElement);

                            var athos = new ColumnElement()
                            {
                                Name = col.Key,
                                TableOrView = dest.TableOrView
                            };
                            start.AddElement(athos);

                            CreateAndAddTransformation(treatment, start, alias);
                        }

                        // With no documented columns, the star-to-star mapping is kept as a single
                        // transformation named after *.
                        if (node.Columns.Count() == 0)
                        {
                            CreateAndAddTransformation(treatment, columnTarget, alias);
                        }
                    }
                    else
                    {
                        // The parser already resolved this star's sources, so each source column
                        // becomes a same-named target column in the star's table, giving lineage
                        // per column rather than per star.
                        foreach (var col in columnTarget.GetSourceElements())
                        {
                            var start = new ColumnElement()
                            {
                                Name = col.Name,
                                TableOrView = columnTarget.TableOrView
                            };
                            start.AddElement(col);
                            
                            CreateAndAddTransformation(treatment, start, alias);
                        }
                    }
                }
                else
                {
                    CreateAndAddTransformation(treatment, columnTarget, alias);
                }
            }
        }
        catch (Exception ex)
        {
            treatment.MessageElements.WarningMessages.Add(new KeyValuePair<string, string>("SqlParserServiceParsing", ex.Message + ";" + treatment.Name));
        }
    }

    /// <summary>
    /// If transformation not exist for Treatment / target column, the element is created and add column.
    /// For the transformation information, the sources columns are updated.
    /// </summary>
    /// <param name="treatment">A treatment for ETL or Query</param>
    /// <param name="targetColumn">A column</param>
    private void CreateAndAddTransformation(TreatmentElement treatment, ColumnElement targetColumn, string tableName)
    {
        // A transformation is identified by treatment name plus column name; for example
        // model.shop.orders and id give model.shop.orders.id. A later call for the same column
        // reuses that element and only adds sources to it.
        var fullName = $"{treatment.Name}.{targetColumn.Name}";
        var existingTransformation = treatment.GetTargetElements().FirstOrDefault(t => t.Name == fullName);

        TransformationElement column;
        if (existingTransformation == null)
        {
            column = new TransformationElement()
            {
                Name = fullName,
                Uid = fullName,
                InternalIdentifiant = treatment.Uid + "." + targetColumn.Name,
                ExpressionColumn = treatment.Script
            };
            // Renames the target's table to the node alias through its TableOrView object; in the
            // star branches that object is shared with the parser's star column, so the rename is
            // seen through every column that refers to it.
            targetColumn.TableName = tableName;
            targetColumn.TableOrView.Name = tableName;
            column.AddTargetElement(targetColumn);
            // ExpressionFilter first receives the target's database.schema.table.column path, and
            // each source path is appended straight after it with no separator; a reused
            // transformation only gets further source paths.
            column.ExpressionFilter += $"{targetColumn.TableOrView.Schema.Database.Name}.{targetColumn.TableOrView.Schema.Name}.{targetColumn.TableOrView.Name}.{targetColumn.Name}";
            treatment.AddTargetElement(column);
        }
        else
        {
            column = existingTransformation as TransformationElement;
        }

        var sources = targetColumn.GetSourceElements();
        foreach (ICartographyElement source in sources)
        {
            // Non-column sources are still added by AddSourceElements below but contribute no
            // path.
            ColumnElement columnSource = source as ColumnElement;
            if (columnSource != null)
            {
                column.ExpressionFilter +=
                    $"{columnSource.TableOrView.Schema.Database.Name}.{columnSource.TableOrView.Schema.Name}.{columnSource.TableOrView.Name}.{columnSource.Name}";
            }
        }
        column.AddSourceElements(sources);
    }

    /// <summary>
    /// Renames text identifiers, then deletes every single-line {% tag %} and every {{ word }}
    /// expression. For example, {% set x = 1 %} and {{ this }} both vanish, while {{ ref('a') }}
    /// does not match the second pattern because of its parentheses.
    /// </summary>
    private string ClearSqlRequest(string sql)
    {
        string sqlClean = TransformTextToAliasText(sql);
        // Without Singleline the lazy .*? cannot cross a line break, so a tag split over several
        // lines is kept.
        Regex regexMacroRasmeroTag = new Regex(@"{%-?\s*\w+\s*.*?\s*%}");
        sqlClean = regexMacroRasmeroTag.Replace(sqlClean, "");
        Regex regexMacroFunctionTag = new Regex(@"{{\s*\w+\s*}}");
        sqlClean = regexMacroFunctionTag.Replace(sqlClean, "");

        return sqlClean;
    }

    /// <summary>
    /// Example: text.id becomes aliastext.id, and from orders text where becomes from orders
    /// aliastext where, while select x as text from keeps text because it follows as and a space.
    /// Matching ignores case, but the replacement is always lowercase aliastext.
    /// </summary>
    private string TransformTextToAliasText(string sql)
    {
        Regex regexTransformTextToAliasText = new Regex(@"\btext(?=\.\w+)", RegexOptions.IgnoreCase);
        string sqlClean = regexTransformTextToAliasText.Replace(sql, "aliastext");
        Regex regex = new Regex(@"(?<!\bas\s)\btext\b(?=\s|\r\n)", RegexOptions.IgnoreCase);
        return regex.Replace(sqlClean, "aliastext");
    }

    /// <summary>
    /// Replaces each {{ source('a','b') }} with the relation name of the table that AnalyseSources
    /// registered as a.b; unknown sources stay in place. string.Replace swaps every identical
    /// occurrence at once, and {{ this }} is then replaced with tableName.
    /// </summary>
    private string ApplySourceParameterInSql(string sql, string tableName)
    {
        string sqlRef = sql;
        
        Regex regexSource = new Regex(@"{{\s*source\(\s*['""](?<sourceName>[^'""]*)['""]\s*,\s*['""](?<tableName>[^'""]*)['""]\s*\)\s*}}");
        foreach (Match matchSource in regexSource.Matches(sqlRef))
        {
            if (matchSource.Groups.Count == 3)
            {
                string source = matchSource.Groups["sourceName"].Value;
                string table = matchSource.Groups["tableName"].Value;
                // When no key matches, Value is null, so uid becomes null rather than throwing.
                string uid = _tables.FirstOrDefault(t => t.Key == source + "." + table).Value?.Uid;
                if (uid != null)
                {
                    sqlRef = sqlRef.Replace(matchSource.Value, uid);
                }
            }
        }

        sqlRef = ApplyThisInSql(sqlRef, tableName);

        return sqlRef;
    }

    /// <summary>
    /// Normally only the templated {{ ref('m') }} form is matched. With useInFunction, as
    /// AnalyseMacro calls it, the bare ref(m) form, quotes optional, is matched wherever it
    /// appears. A reference whose model has no registered treatment, or a null RelationName, stays
    /// unchanged.
    /// </summary>
    private string ApplyReferenceParameterInSql(string sql, bool useInFunction = false)
    {
        string sqlRef = sql;
        Regex regexRef = useInFunction
            ? new Regex(@"ref\(\s*['""]?(?<modelName>[^'"")]*)['""]?\s*\)")
            : new Regex(@"{{\s*ref\(\s*['""](?<modelName>[^'""]*)['""]\s*\)\s*}}");
        
        foreach (Match matchRef in regexRef.Matches(sqlRef))
        {
            if (matchRef.Groups.Count == 2)
            {
                string source = matchRef.Groups["modelName"].Value;
                // The first treatment whose key ends with "." and the model name is taken. For
                // example, "orders" matches "model.p.orders" but not "model.p.stg_orders".
                string relationName = _treatments.FirstOrDefault(t => t.Key.EndsWith("." + source)).Value?.RelationName;
                if (relationName != null)
                {
                    sqlRef = sqlRef.Replace(matchRef.Value, relationName);
                }
            }
        }

        return sqlRef;
    }

    /// <summary>
    /// Removes {{ config(...) }} blocks, including multi-line ones, and rewrites calls that take a
    /// bracketed list to FunctionDbt(...). Each remaining {{ name(args) }} call is then expanded
    /// through its macro definition, and calls whose expansion is empty are deleted.
    /// </summary>
    private string ApplyDbtFunctionInSql(string sql, Node node)
    {
        string sqlRef = sql;
        // dbt config
        Regex regexDbtConfig = new Regex(@"{{\s*config\s*\(\s*(?<content>.*?)\s*\)\s*}}", RegexOptions.Singleline);
        sqlRef = regexDbtConfig.Replace(sqlRef, "");

#pragma warning disable CS8625
        // Example: {{ current_timestamp(["DT_DERNIERE_MODIF"]) }} becomes
        // FunctionDbt(DT_DERNIERE_MODIF); null means no parameter substitution.
        sqlRef = ReplaceFunctionWithColumnInParameter(sqlRef, null);
        // if macro function, replace by call of function and set in file or list function
        Regex regexDbtFunction = new Regex(@"{{\s*(?<FunctionName>[\w.]+)\((?<arguments>[^}]*)\s*}}", RegexOptions.IgnoreCase);
        foreach (Match matchSql in regexDbtFunction.Matches(sqlRef))
        {
            if (matchSql.Groups["FunctionName"].Success && matchSql.Groups["arguments"].Success)
            {
                string functionName = matchSql.Groups["FunctionName"].Value;
                // The arguments group runs up to the closing braces, so it includes the call's
                // final parenthesis, which the next line cuts off. Example: {{
                // cents_to_dollars('amount', 2) }} gives 'amount', 2.
                string arguments = matchSql.Groups["arguments"].Value.Trim();
                arguments = arguments.Remove(arguments.LastIndexOf(')'));

                string macroFullName = GetMacroFullName(functionName, node);

                // AnalyseMacro returns an empty string for an unknown macro, so such a call is
                // deleted.
                string macroContent = AnalyseMacro(macroFullName, arguments, node);
                if (!string.IsNullOrEmpty(macroContent))
                {
                    sqlRef = sqlRef.Replace(matchSql.Value, macroContent);
                }
                else
                {
                    sqlRef = sqlRef.Replace(matchSql.Value, "");
                }

            }
        }

        return sqlRef;
    }


    /// <summary>
    /// Matches only calls whose argument is a bracketed list and removes double quotes from that
    /// list. When a map is given, each comma-separated entry that exactly equals a parameter name
    /// is replaced with that parameter's value; entries are not trimmed, so one with a leading
    /// space never matches. The whole call then becomes FunctionDbt(list).
    /// </summary>
    private string ReplaceFunctionWithColumnInParameter(string sql, Dictionary<string, string?> parameterInFunction)
    {
        string sqlRef = sql;
        // '{{ current_timestamp(["DT_DERNIERE_MODIF"]) }} as dbt_updated_at,'
        Regex regexDbtFunctionWithColumnInParameter = new Regex(@"{{\s*(?<FunctionName>[\w.]+)\(\s*\[\s*(?<arguments>[^\]]+)\s*\]\s*\)\s*}}", RegexOptions.Singleline);
        foreach (Match matchSql in regexDbtFunctionWithColumnInParameter.Matches(sql))
        {
            if (matchSql.Groups["FunctionName"].Success && matchSql.Groups["arguments"].Success)
            {
                string functionName = matchSql.Groups["FunctionName"].Value;
                string arguments = matchSql.Groups["arguments"].Value;
                arguments = arguments.Replace("\"", "");
                if (parameterInFunction != null)
                {
                    foreach (var column in arguments.Split(','))
                    {
                        if (parameterInFunction.ContainsKey(column))
                        {
                            arguments = arguments.Replace(column, parameterInFunction[column].Replace("\"", String.Empty));
                        }
                    }
                }

                string replacement = "FunctionDbt(" + arguments + ")";
                sqlRef = sqlRef.Replace(matchSql.Value, replacement);
            }
        }

        return sqlRef;
    }

    /// <summary>
    /// Picks the first id in the node's DependsOn.Macros that ends with the called name. For
    /// example, cents_to_dollars resolves to macro.shop.cents_to_dollars; the test is a plain
    /// suffix with no dot required. When nothing matches, the name as written is used.
    /// </summary>
    private string GetMacroFullName(string name, Node node)
    {
        string fullName = node.DependsOn.Macros.FirstOrDefault(t => t.EndsWith(name));
        if (!string.IsNullOrEmpty(fullName))
        {
            return fullName;
        }

        return name;
    }

    /// <summary>
    /// An empty or null tableName leaves {{ this }} in place; in the fallback path ClearSqlRequest
    /// removes it later.
    /// </summary>
    private string ApplyThisInSql(string sql, string tableName)
    {
        if (string.IsNullOrEmpty(tableName))
        {
            return sql;
        }
        string sqlRef = sql;
        Regex regexDbtFunctionWithColumnInParameter = new Regex(@"{{\s*this\s*}}");
        sqlRef = regexDbtFunctionWithColumnInParameter.Replace(sqlRef, tableName);

        return sqlRef;
    }

    /// <summary>
    /// Maps a macro call's argument fragments onto its declared parameters. Fragments written
    /// key=value bind by name, and the others bind to declared parameters in declaration order,
    /// counting only positional ones. Declared key=default entries not yet bound are then added
    /// with their default. Example: call x, mode=y against declared col, mode=z, flag=1 gives
    /// col=x, mode=y, flag=1. A key bound twice makes Dictionary.Add throw ArgumentException.
    /// </summary>
    private Dictionary<string, string?> GetFunctionParameter(string[] parameters, string[] defaultParameters)
    {
        Dictionary<string, string?> parameterInFunction = new Dictionary<string, string?>();
        int position = 0;
        for (var i = 0; i < parameters.Length; i++)
        {
            string[] kvParameter = parameters[i].Split('=');
            // A fragment with more than one equals sign, such as a == b, splits into three parts
            // and is treated as positional.
            if (kvParameter.Length == 2)
            {
                string key = kvParameter[0].Trim();
                string value = GetAllArgument(kvParameter[1].Trim(), parameters, ref i);
                parameterInFunction.Add(key, value);
            }
            else if (defaultParameters.Length > position)
            {
                // Only the part before the equals sign of the declaration is used as the key, so a
                // positional value binds to col even when it is declared as col=default.
                string key = defaultParameters[position++].Split('=')[0].Trim();
                string value = GetAllArgument(kvParameter[0].Trim(), parameters, ref i);
                parameterInFunction.Add(key, value);
            }
        }
        for (var i = 0; i < defaultParameters.Length; i++)
        {
            string[] kvParameter = defaultParameters[i].Split('=');
            if (kvParameter.Length == 2)
            {
                string key = kvParameter[0].Trim();
                if (!parameterInFunction.ContainsKey(key))
                {
                    // Passing i by reference lets a default list such as cols=['a', 'b'], split
                    // into two fragments, be rejoined and its second fragment skipped.
                    string value = GetAllArgument(kvParameter[1].Trim(), defaultParameters, ref i);
                    parameterInFunction.Add(key, value);
                }
            }
        }

        return parameterInFunction;
    }

    /// <summary>
    /// Rejoins a value that the comma split broke apart: a list starting with [, or a call whose (
    /// is not closed in this fragment. Following fragments are appended with commas until one ends
    /// with ] or contains ), and index is set to that fragment so the caller's loop skips it.
    /// Example: fragments ['a' and 'b'] give 'a', 'b', and coalesce(x and 0) give coalesce(x, 0).
    /// </summary>
    private string GetAllArgument(string value, string[] parameters, ref int index)
    {
        //need to take into account multiple character " or ' but not "[" or "("
        if (value.StartsWith("[") || (value.Contains("(") && !value.Contains(")")))
        {
            // A list complete in one fragment, such as ['a'], is only stripped of its brackets.
            bool closed = value.EndsWith("]");
            value = value.TrimStart('[').TrimEnd(']');
            //need to get all argument after equal Sign
            for (int j = index + 1; !closed && j < parameters.Length; j++)
            {
                string parameter = parameters[j];
                if (parameter.EndsWith("]") || parameter.Contains(")"))
                {
                    value = value + "," + parameter.TrimEnd(']');
                    index = j;
                    break;
                }
                else
                {
                    value = value + "," + parameter;
                }
            }
        }
        return value;
    }

    #region MACRO

    /// <summary>
    /// Expands one macro call into plain SQL. The header's declared arguments are bound to the
    /// call's arguments through GetFunctionParameter, and the header is removed. A macro with no
    /// recognisable header or no bound parameters, or whose body contains return anywhere, yields
    /// the placeholder functionComplexeDbt().
    /// </summary>
    private string? AnalyseMacro(string macroName, string parameter, Node node)
    {
        if (!_macros.ContainsKey(macroName))
        {
            // An empty result makes ApplyDbtFunctionInSql delete the call.
            return string.Empty;
        }

        Macro macro = _macros[macroName];
        Dictionary<string, string?> parameterInFunction = new Dictionary<string, string?>();
        if (!string.IsNullOrEmpty(macro.MacroSql))
        {
            string macroSql = macro.MacroSql;
            // Getting function name and arguments
            Regex regexMacro = new Regex(@"{%-?\s*macro\s+(?<functionName>\w+)[(](?<arguments>[^%]*)%}", RegexOptions.Singleline);

            Match match = regexMacro.Match(macroSql);

            if (match.Groups["arguments"].Success)
            {
                string function = match.Groups["arguments"].Value.Trim();
                // The captured arguments run up to the %} and include the header's closing
                // parenthesis, which is cut at its last occurrence.
                function = function.Remove(function.LastIndexOf(')'));
                parameterInFunction = GetFunctionParameter((parameter.Trim()).Split(',', StringSplitOptions.RemoveEmptyEntries), function.Trim().Split(',', StringSplitOptions.RemoveEmptyEntries));

                // replace the macro call to create valid sql
                macroSql = macroSql.Replace(match.Value, "");
            }


            // The return test is a plain substring check on the whole original body.
            if (parameterInFunction.Count == 0 || macro.MacroSql.Contains("return"))
            {
                return "functionComplexeDbt()";
            }
            // for
            Regex regexFor = new Regex(@"{%\s*for\s+(?<item>\w+)\s+in\s+(?<list>\w+)\s*%}(?<content>.*?){%\s*endfor\s*%}", RegexOptions.Singleline);
            // Each for block whose list is a bound parameter is replaced by its body emitted once,
            // with {{ item }} set to the whole list value rather than to one element. Example: {%
            // for c in cols %}{{ c }}{% endfor %} with cols bound to 'a', 'b' gives 'a', 'b'.
            foreach (Match matchFor in regexFor.Matches(macroSql))
            {
                if (matchFor.Groups["list"].Success)
                {
                    string item = matchFor.Groups["item"].Value;
                    string list = matchFor.Groups["list"].Value;
                    if (parameterInFunction.ContainsKey(list))
                    {
                        string values = parameterInFunction[list].Replace("\"",String.Empty);
                        string content = matchFor.Groups["content"].Value;
                        content = ApplyInternalVariableInSql(content, new Dictionary<string, string> { { item, values } });
                        content = TransformIfStatementToFunction(content);
                        macroSql = macroSql.Replace(matchFor.Value, content);
                    }
                }
            }

            // The order is fixed: if-blocks are collapsed first, then {{ name }} parameters, {{
            // this }} and bracketed calls are replaced using the parameter map, and bare ref()
            // calls are resolved last.
            macroSql = TransformIfStatementToFunction(macroSql);
            macroSql = ApplyInternalVariableInSql(macroSql, parameterInFunction);
            macroSql = ApplyThisInSql(macroSql, node.RelationName);
            macroSql = ReplaceFunctionWithColumnInParameter(macroSql, parameterInFunction);
            macroSql = ApplyReferenceParameterInSql(macroSql, true);

            // Only this exact hyphenated spelling is removed here; other endmacro tags are left
            // for the tag stripping in ClearSqlRequest.
            macroSql = macroSql.Replace("{%- endmacro %}", "");
            return macroSql;
        }

        return string.Empty;
    }

    /// <summary>
    /// Replaces each if block with its true branch, after transforming any complete block inside
    /// that branch. Example: {% if full %}a, b{% else %}a{% endif %} becomes a, b. The outer loop
    /// repeats while any block still matches.
    /// </summary>
    string TransformIfStatementToFunction(string sql)
    {
        // Regex pour capturer les blocs if/else
        Regex regex = new Regex(@"{%-*\s*if\s*(?<condition>.*?)\s*%}\s*(?<truePart>.*?)\s*(?:{%-*\s*else\s*%}\s*(?<falsePart>.*?)\s*)?{%-*\s*endif\s*%}",
            RegexOptions.Singleline);

        // Tant qu'il y a des `if` dans la chaîne SQL, on continue à les transformer
        while (regex.IsMatch(sql))
        {
            foreach (Match match in regex.Matches(sql))
            {
                if (match.Groups["condition"].Success)
                {
                    string condition = match.Groups["condition"].Value.Trim();
                    string truePart = match.Groups["truePart"].Value.Trim(); // Partie vraie
                    string falsePart = match.Groups["falsePart"].Success ? match.Groups["falsePart"].Value.Trim() : ""; // Partie fausse (optionnelle)

                    // traiter les bloc if dans la clause true
                    truePart = TransformIfStatementToFunction(truePart);
                    falsePart = TransformIfStatementToFunction(falsePart);
                    // Remplacer le bloc dans la chaîne SQL
                    sql = sql.Replace(match.Value, truePart ?? "");

                }
            }
        }

        return sql;
    }

    /// <summary>
    /// Replaces each {{ name }} placeholder whose name is a key of the map with the value stripped
    /// of double quotes; unknown names stay for ClearSqlRequest to remove. Matches are taken from
    /// the input, and Replace swaps every identical placeholder at once.
    /// </summary>
    private string ApplyInternalVariableInSql(string sql, Dictionary<string, string> parameterInFunction)
    {
        string sqlRef = sql;
        Regex regexInternalVariable = new Regex(@"{{\s*(?<parameter>\w+)\s*}}", RegexOptions.Singleline);
        foreach (Match matchSql in regexInternalVariable.Matches(sql))
        {
            if (matchSql.Groups["parameter"].Success)
            {
                string parameterName = matchSql.Groups["parameter"].Value;
                if (parameterInFunction != null && parameterInFunction.ContainsKey(parameterName))
                {
                    string value = parameterInFunction[parameterName].Replace("\"", String.Empty);
                    sqlRef = sqlRef.Replace(matchSql.Value, value);
                }
            }
        }

        return sqlRef;
    }
    #endregion
}

/*
 * Records lineage links between cartography elements by matching names and aliases as text.
 * AnalyseDataset ties each target transformation of a dataset to source table or view columns, or
 * to upstream dataset transformations, that its expression mentions. AnalyseTraitement walks the
 * LINE elements of a treatment's XML script in document order and keeps state from line to line:
 * the current source set by a ForAll or ForEach line, the current target set by a row-writing
 * line, and the current insert or update mode. Field lines become transformations linked to a
 * target column and to source columns, while Let and Dim lines handle variables.
 */
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using NLog;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace CalreVik.Connectivity.Genio;

public class GenioAnalyseScriptTools
{
    private readonly ILogger _logger;

    public GenioAnalyseScriptTools(ILogger? logger = null)
    {
        // Without an injected logger, the NLog logger named after the current class is used.
        _logger = logger ?? LogManager.GetCurrentClassLogger();
    }

    /// <summary>
    /// Each target transformation gets sources from three independent passes over tables, views and
    /// upstream datasets, so one expression can pick up sources of all three kinds.
    /// </summary>
    public void AnalyseDataset(DatasetElement dataset)
    {
        var sourcesDatasets = dataset.SourceDataset;
        var sourcesTables = dataset.SourceTables.ToList();
        var sourcesView = dataset.SourceViews;

        foreach (var transformation in dataset.TargetTransformations)
        {
            if (sourcesTables.Count != 0)
            {
                // A table counts only if its alias followed by a dot occurs in the expression.
                // Then every column whose alias occurs anywhere in it is taken: for "t1.AMOUNT *
                // 2", a table aliased "t1" with a column aliased "AMOUNT" gives that column.
                var columns = sourcesTables.Where(t => transformation.ExpressionColumn.Contains(t.Alias + ".") && t.Columns.Any(c => transformation.ExpressionColumn.Contains(c.Alias))).SelectMany(t => t.Columns.Where(c => transformation.ExpressionColumn.Contains(c.Alias))).ToList();

                transformation.AddSources(columns);
            }

            if (sourcesView.Count != 0)
            {
                var columns = sourcesView.Where(v => transformation.ExpressionColumn.Contains(v.Alias + ".") && v.Columns.Any(c => transformation.ExpressionColumn.Contains(c.Alias))).SelectMany(v => v.Columns.Where(c => transformation.ExpressionColumn.Contains(c.Alias))).ToList();

                transformation.AddSources(columns);
            }

            if (sourcesDatasets.Count != 0)
            {
                // Upstream datasets are matched by name plus a dot, and their own target
                // transformations stand in for columns, matched by TargetColumn.
                var columns = sourcesDatasets.Where(d => transformation.ExpressionColumn.Contains(d.Name + ".") && d.TargetTransformations.Any(t => transformation.ExpressionColumn.Contains(t.TargetColumn))).SelectMany(d => d.TargetTransformations.Where(c => transformation.ExpressionColumn.Contains(c.TargetColumn))).ToList();

                transformation.AddSources(columns);
            }
        }
    }

    /// <summary>
    /// A transformation is created only when no transformation with the same name already exists on
    /// the treatment. Running this twice on one treatment therefore does not duplicate DeleteRow or
    /// Field transformations.
    /// </summary>
    public void AnalyseTraitement(TreatmentElement traitement)
    {
        // XDocument.Parse throws on a script that is not well-formed XML, so the treatment's
        // script must be a complete XML document.
        var script = XDocument.Parse(traitement.Script);

        // Both are carried across lines. The source stays set until an End line clears it, and the
        // target stays set until the next row-writing line replaces it.
        CartographyElementBase sourceElement = null;
        CartographyElementBase targetElement = null;

        var currentEdit = string.Empty;

        foreach (var element in script.Descendants(XName.Get("LINE")))
        {
            if (element.Name.LocalName != "LINE")
            {
                continue;
            }

            var valueLine = element.Value;

            // Lines whose first non-blank characters are // are commented-out script and are
            // ignored.
            if (valueLine.TrimStart().StartsWith("//"))
            {
                continue;
            }

            // The End tests are needed because "EndForAll" and "EndForEach" contain "ForAll" and
            // "ForEach". Without them, closing a loop would look up a new source instead of
            // clearing it.
            if ((valueLine.Contains("ForAll") && !valueLine.Contains("EndForAll")) || (valueLine.Contains("ForEach") && !valueLine.Contains("EndForEach")))
            {
                sourceElement = GetSourceElement(traitement, valueLine);
                continue;
            }

            if (valueLine.Contains("EndForAll") || valueLine.Contains("EndForEach"))
            {
                sourceElement = null;
                continue;
            }

            // These lines only choose the target for the Field lines that follow. A null result
            // makes those Field lines skip at the targetElement check.
            if (valueLine.Contains("AddRow") || valueLine.Contains("UpdateRow") || valueLine.Contains("SmartUpdate") || valueLine.Contains("SmartInsert"))
            {
                targetElement = GetTargetElement(traitement, valueLine);
                continue;
            }

            TransformationElement? trans = null;

            if (valueLine.Contains("DeleteRow"))
            {
                targetElement = GetTargetElement(traitement, valueLine);

                if (targetElement == null)
                {
                    continue;
                }

                // For a treatment "T1" deleting from table "ORDERS", the name is "T1 DeleteRow
                // ORDERS". The whole script line is stored as the expression.
                var name = traitement.Name + " DeleteRow " + targetElement.Name;

                if (traitement.TargetTransformations.All(t => t.Name != name))
                {
                    trans = new TransformationElement
                    {
                        Name = name,
                        ExpressionColumn = valueLine,
                        Treatment = traitement,
                        CreationAuthor = traitement.CreationAuthor,
                        CreationDate = traitement.CreationDate,
                        ModificationAuthor = traitement.ModificationAuthor,
                        ModificationDate = traitement.ModificationDate,
                    };

                    trans.AddTarget(targetElement);
                    traitement.AddTargetElement(trans);
                }
            }
            else if (valueLine.Contains("InsertFields"))
            {
                // InsertFields and UpdateFields are tested before the general Field branch because
                // both contain "Field". The mode stays until the next such line and becomes part
                // of every later Field transformation's name.
                currentEdit = "InsertFields";
            }
            else if (valueLine.Contains("UpdateFields"))
            {
                currentEdit = "UpdateFields";
            }
            else if (valueLine.Contains("Field"))
            {
                if (targetElement == null)
                {
                    continue;
                }

                if (!valueLine.Contains("="))
                {
                    continue;
                }

                var targetLine = string.Empty;
                var fromLine = string.Empty;

                // The text before '=' without the Field keyword is the target, so "Field COL = src.A"
                // gives target "COL" and source text "src.A".
                targetLine = valueLine.Substring(0, valueLine.IndexOf("="));
                var fieldIndex = targetLine.IndexOf("Field");
                targetLine = (fieldIndex >= 0 ? targetLine.Remove(fieldIndex, "Field".Length) : targetLine).Trim();
                fromLine = valueLine.Substring(valueLine.IndexOf("=") + 1).TrimStart();

                // With treatment "T1", mode "UpdateFields" and target "COL", the name is "T1
                // UpdateFields COL". Before any mode line the mode is empty, giving "T1  COL".
                var name = traitement.Name + " " + currentEdit + " " + targetLine;

                if (traitement.TargetTransformations.All(t => t.Name != name))
                {
                    trans = new TransformationElement
                    {
                        Name = name,
                        ExpressionColumn = fromLine,
                        Treatment = traitement,
                        CreationAuthor = traitement.CreationAuthor,
                        CreationDate = traitement.CreationDate,
                        ModificationAuthor = traitement.ModificationAuthor,
                        ModificationDate = traitement.ModificationDate,
                    };

                    // The target column can be null when the target is a dataset or no column name
                    // equals targetLine exactly.
                    trans.AddTarget(GetSubTargetElement(targetLine, targetElement));
                    // With no open ForAll or ForEach, the source is null and the transformation is
                    // kept without sources.
                    AnalyseFromElement(fromLine, sourceElement, trans);
                    traitement.AddTargetElement(trans);
                }
            }
            else if (valueLine.Contains("Let"))
            {
                // For "Let {X} = a + b" the groups are variable "{X}" and value "a + b".
                var letRegex = new Regex(@"Let\s*(?<variable>\S*)\s*=\s*(?<value>.*)");
                var match = letRegex.Match(valueLine);

                if (match.Success)
                {
                    var variable = match.Groups["variable"].Value;

                    if (!variable.StartsWith("@"))
                    {
                        // Names starting with @ are skipped. Braces are stripped so "{X}" matches
                        // a variable named "X", and only variables already in traitement.Variables
                        // are considered.
                        var var = traitement.Variables.FirstOrDefault(v => v.Name == variable.TrimStart('{').TrimEnd('}'));

                        if (var != null)
                        {
                            // A value already stored on the variable is not added again, so
                            // repeated identical assignments give one transformation.
                            if (var.TargetTransformations.All(t => t.ExpressionColumn != match.Groups["value"].Value))
                            {
                                trans = new TransformationElement
                                {
                                    ExpressionColumn = match.Groups["value"].Value,
                                };
                                var.AddElement(trans);
                            }
                        }
                    }
                }
            }
            else if (valueLine.Contains("Dim "))
            {
                // For "Dim X As String" the variable is "X". Each matching line adds a new
                // variable without checking for an existing name.
                var dimRegex = new Regex(@"Dim\s*(?<variable>\S*)\s*As");

                var match = dimRegex.Match(valueLine);

                if (match.Success)
                {
                    var var = new VariableElement
                    {
                        Name = match.Groups["variable"].Value,
                        Treatment = traitement,
                    };

                    traitement.AddElement(var);
                }
            }
        }
    }

    /// <summary>
    /// The link is made with the element type switched on exactly, so a subclass of these types
    /// matches none of the branches.
    /// </summary>
    private void AnalyseFromElement(string fromLine, CartographyElementBase cartographyElementBase, TransformationElement currentTransformation)
    {
        if (cartographyElementBase == null)
        {
            return;
        }

        if (cartographyElementBase.GetType() == typeof(DatasetElement))
        {
            var datasetElement = (DatasetElement)cartographyElementBase;

            // A name matches if the source text ends with it, or contains it followed by a space
            // or ")" ignoring case. For example, "Trim(src.CODE)" matches "CODE". The deferred
            // query is enumerated twice, once for the loop and once by AddSources.
            var sources = from t in datasetElement.TargetTransformations
                          where fromLine.EndsWith(t.TargetColumn) ||
                          fromLine.IndexOf(t.TargetColumn + " ", StringComparison.OrdinalIgnoreCase) >= 0 ||
                          fromLine.IndexOf(t.TargetColumn + ")", StringComparison.OrdinalIgnoreCase) >= 0
                          select t;

            foreach (var src in sources)
            {
                // Each upstream transformation also gets the new transformation added, so the link
                // is recorded on both sides.
                src.AddElement(currentTransformation);
            }

            currentTransformation.AddSources(sources);
        }

        if (cartographyElementBase.GetType() == typeof(TableElement))
        {
            var datasetElement = (TableElement)cartographyElementBase;

            var sources = from c in datasetElement.Columns
                          where fromLine.EndsWith(c.Name) ||
                          fromLine.IndexOf(c.Name + " ", StringComparison.OrdinalIgnoreCase) >= 0 ||
                          fromLine.IndexOf(c.Name + ")", StringComparison.OrdinalIgnoreCase) >= 0
                          select c;

            currentTransformation.AddSources(sources);
        }

        if (cartographyElementBase.GetType() == typeof(ViewElement))
        {
            var datasetElement = (ViewElement)cartographyElementBase;

            var sources = from c in datasetElement.Columns
                          where fromLine.EndsWith(c.Name) ||
                          fromLine.IndexOf(c.Name + " ", StringComparison.OrdinalIgnoreCase) >= 0 ||
                          fromLine.IndexOf(c.Name + ")", StringComparison.OrdinalIgnoreCase) >= 0
                          select c;

            currentTransformation.AddSources(sources);
        }       
    }

    /// <summary>
    /// Column names are compared exactly and case-sensitively. For a dataset target, or a name not
    /// found, this returns null.
    /// </summary>
    private CartographyElementBase GetSubTargetElement(string targetLine, CartographyElementBase cartographyElementBase)
    {
        if (cartographyElementBase == null)
        {
            return null;
        }

        CartographyElementBase element = null;

        if (cartographyElementBase.GetType() == typeof(TableElement))
        {
            var datasetElement = (TableElement)cartographyElementBase;

            element = datasetElement.Columns.FirstOrDefault(c => c.Name == targetLine);
        }

        if (cartographyElementBase.GetType() == typeof(ViewElement))
        {
            var datasetElement = (ViewElement)cartographyElementBase;

            element = datasetElement.Columns.FirstOrDefault(c => c.Name == targetLine);
        }


        return element;
    }

    /// <summary>
    /// Datasets are tried first, then tables, then views, and the first match in collection order
    /// wins.
    /// </summary>
    private CartographyElementBase? GetTargetElement(TreatmentElement traitement, string valueLine)
    {
        // dataset
        CartographyElementBase? element = traitement.TargetDataset.FirstOrDefault(d => valueLine.Contains(d.Name));

        // table
        if (element == null)
        {
            // Table names and aliases are matched ignoring case. Dataset and view names are
            // matched case-sensitively.
            element = traitement.TargetTables.FirstOrDefault(d => valueLine.IndexOf(d.Name, StringComparison.CurrentCultureIgnoreCase) >= 0 || valueLine.IndexOf(d.Alias, StringComparison.CurrentCultureIgnoreCase) >= 0);
        }

        // view
        if (element == null)
        {
            element = traitement.TargetViews.FirstOrDefault(d => valueLine.Contains(d.Name) || valueLine.Contains(d.Alias));
        }

        return element;
    }

    /// <summary>
    /// Unlike target lookup, aliases are not consulted here, and every match is case-sensitive on
    /// the name.
    /// </summary>
    private CartographyElementBase? GetSourceElement(TreatmentElement traitement, string valueLine)
    {
        // dataset
        CartographyElementBase? element = traitement.SourceDataset.FirstOrDefault(d => valueLine.Contains(d.Name));

        // table
        if (element == null)
        {
            element = traitement.SourceTables.FirstOrDefault(d => valueLine.Contains(d.Name));
        }

        // view
        if (element == null)
        {
            element = traitement.SourceViews.FirstOrDefault(d => valueLine.Contains(d.Name));
        }

        return element;
    }
}

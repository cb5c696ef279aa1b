using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using CalreVik.BLL.Services.Connectivity.SqlParser;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using NLog;

namespace CalreVik.Connectivity.Talend
{
    /// <summary>
    /// Reads the tables, queries, files and sub-jobs that a Talend component uses, and links the
    /// transformations of a job along its connections.
    /// </summary>
    public class TalendAnalyseTools
    {
        public List<TreatmentElement> TreatmentElements;
        public ContextManager ContextManager;

        /// <summary>
        /// Component types listed here are left out of the analysis.
        /// </summary>
        private readonly List<string> _notAnalysedComponents = new List<string>
        {
            "tDie", //Permit to create a specific exception. Like this analysis is to mask
            "tPrejob", // This is a component talend about the beginning of a job pipeline
            "tSetProxy", // Manage a proxy on a job
            "tWarn" //Permit to create a specific exception. Like this analysis is to mask
        };

        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Adds the component's tables and files as sources (input components) or targets (every
        /// other component), the columns its query reads from as sources (and, on a component that
        /// writes, the query's columns as targets), and the called job as a target.
        /// </summary>
        public void AnalyseTransformation(TransformationElement transformation, XmlNode node, DataTreatment dataTreatment)
        {
            var componentName = node.Attributes?["componentName"]?.Value ?? string.Empty;
            if (_notAnalysedComponents.Contains(componentName))
            {
                return;
            }

            bool isSource = componentName.Contains("Input");
            try
            {
                var query = GetParameter(node, "QUERY");
                if (!string.IsNullOrEmpty(query))
                {
                    foreach (var element in new SqlParserService().Parsing(query, "", null).OfType<CartographyElementBase>())
                    {
                        // A result column carries the columns, and their tables, it is read from:
                        // those are sources; an input's result columns are only the rows it hands on.
                        if (element is ColumnElement column)
                        {
                            transformation.AddSources(column.GetSourceElements().OfType<CartographyElementBase>());
                            if (isSource)
                            {
                                continue;
                            }
                        }
                        Add(transformation, element, isSource);
                    }
                }
                else
                {
                    var table = GetParameter(node, "TABLE");
                    if (!string.IsNullOrEmpty(table))
                    {
                        var tableElement = new TableElement { Name = table };
                        var schema = GetParameter(node, "SCHEMA_DB");
                        var database = GetParameter(node, "DBNAME");
                        if (!string.IsNullOrEmpty(schema) || !string.IsNullOrEmpty(database))
                        {
                            tableElement.Schema = new SchemaElement
                            {
                                Name = schema,
                                Database = string.IsNullOrEmpty(database) ? null : new DatabaseElement { Name = database }
                            };
                        }
                        Add(transformation, tableElement, isSource);
                    }
                }

                var fileName = GetParameter(node, "FILENAME");
                if (!string.IsNullOrEmpty(fileName))
                {
                    Add(transformation, new FileElement { Name = System.IO.Path.GetFileName(fileName), Path = fileName }, isSource);
                }

                var process = GetParameter(node, "PROCESS");
                if (!string.IsNullOrEmpty(process))
                {
                    var calledJob = TreatmentElements?.FirstOrDefault(t => t.Name == process || t.Name == process.Split(':').Last());
                    if (calledJob != null)
                    {
                        transformation.AddTargetElement(calledJob);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Debug(e.Message + " " + e.StackTrace);
            }
        }

        /// <summary>
        /// A connection links its source component's transformation to its target one.
        /// </summary>
        public void LinkTransformations(XmlNode connectionNode, DataTreatment dataTreatment)
        {
            var source = connectionNode.Attributes?["source"]?.Value;
            var target = connectionNode.Attributes?["target"]?.Value;
            if (source == null || target == null)
            {
                return;
            }

            var treatment = dataTreatment.treatment;
            var transformations = treatment.TargetTransformations;
            var sourceTransformation = transformations.FirstOrDefault(t => t.Uid == treatment.Uid + "@" + treatment.Name + " - " + source);
            var targetTransformation = transformations.FirstOrDefault(t => t.Uid == treatment.Uid + "@" + treatment.Name + " - " + target);
            if (sourceTransformation != null && targetTransformation != null && !targetTransformation.SourceTransformations.Contains(sourceTransformation))
            {
                targetTransformation.AddSource(sourceTransformation);
            }
        }

        private string GetParameter(XmlNode node, string name)
        {
            var value = node.SelectSingleNode("elementParameter[@name='" + name + "']")?.Attributes?["value"]?.Value;
            return ContextManager != null ? ContextManager.ReplaceContextValue(value) : value?.Trim().Trim('"');
        }

        private static void Add(TransformationElement transformation, CartographyElementBase element, bool isSource)
        {
            if (isSource)
            {
                transformation.AddSource(element);
            }
            else
            {
                transformation.AddTarget(element);
            }
        }
    }
}

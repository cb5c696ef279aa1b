/*
 * Turns one parsed RDL report into cartography elements. Each dataset becomes a semantic layer,
 * and each of its fields that matches a designer-state column becomes a semantic layer object
 * holding one database column. Each chart becomes a worksheet linked to those objects through the
 * field references in its labels and Y values. GetSharedDataSetsPath lists the shared dataset
 * references, the loaded shared dataset files are passed to GetSemanticLayersEmbeded, and the
 * layers it returns are the input of GetWorksheetsAndAssociatedToSemanticLayer. All of these read
 * the same report held since construction.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.SqlClient;
using CalreVik.Connectivity.Core.Service;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.PowerBI.Model.ReportRdl;
using Oracle.ManagedDataAccess.Client;

namespace CalreVik.Connectivity.PowerBI {
    public class AnalyzerReportRdlPowerBI {

        /// <summary>
        /// Report definition in language Rdl.
        /// </summary>
        private ReportRdl _report;

        public AnalyzerReportRdlPowerBI(ReportRdl report) {
            _report = report;
        }

        /// <summary>
        /// Reads the report to get the sharedDatasets's paths
        /// </summary>
        public List<string> GetSharedDataSetsPath() {
            List<string> paths = new List<string>();
            // Only datasets that reference a shared dataset add a path; embedded datasets are
            // skipped, and paths keep report order, duplicates included.
            foreach (DataSet dataset in _report?.DataSets?.DataSet) {
                if (dataset.SharedDataSet != null) {
                    paths.Add(dataset.SharedDataSet.SharedDataSetReference);
                }
            }

            return paths;
        }


        /// <summary>
        /// Gets embeded semantic layers and shared dataset with the same name in the report.
        /// </summary>
        public List<SemanticLayerElement> GetSemanticLayersEmbeded(List<SharedDataSetFile> shareddataSets) {
            List<SemanticLayerElement> semantics = new List<SemanticLayerElement>();
            foreach (DataSet dataset in _report?.DataSets?.DataSet) {
                SemanticLayerElement semanticLayer = new SemanticLayerElement();
                semanticLayer.Name = dataset.Name;
                // Uid joins report id and dataset name, e.g. report "R1" and dataset "Sales" give
                // "R1@Sales"; object and worksheet Uids extend this pattern.
                semanticLayer.Uid = _report.ReportID + "@" + dataset.Name;
                semanticLayer.Description = dataset.Query?.CommandText;
                semanticLayer.SemanticLayerType = "Power BI";
                semanticLayer.Technology = "Power BI";
                semanticLayer.InternalIdentifiant = $"{_report.ReportServerUrl}.{_report.ReportID}.{dataset.Name}";

                // An embedded query resolves its data source by name among the report's own data
                // sources; with no match, technology and database name both come out empty.
                if (dataset.Query != null) {
                    //look for dataSource of the report
                    var res = _report.DataSources.DataSource.FirstOrDefault(d => d.Name == dataset.Query.DataSourceName);
                    string technology = res?.ConnectionProperties != null ? GetDatabaseTechnology(res.ConnectionProperties.DataProvider) : string.Empty;
                    string databaseName = GetDatabaseName(res?.ConnectionProperties?.ConnectString, technology);
                    AnalyzeSemanticLayer(semanticLayer, dataset, databaseName, technology);
                }
                // The shared dataset file is matched by dataset name, not by the reference path,
                // so a file whose name differs from the report's dataset is never used.
                if (dataset.SharedDataSet != null) {
                    var shareddataset = shareddataSets.FirstOrDefault(c => c.Name == dataset.Name);

                    // Without a matching file the layer is still returned, just with no objects
                    // from the shared dataset.
                    if (shareddataset != null && shareddataset.DataSet != null) {
                        string technology = GetDatabaseTechnology(shareddataset.DataSource.DataSourceType);
                        string databaseName = GetDatabaseName(shareddataset.DataSource.ConnectionString, technology);
                        AnalyzeSemanticLayer(semanticLayer, shareddataset.DataSet, databaseName, technology);
                    }
                }
                // Every dataset yields one layer, even when no field matched a column.
                semantics.Add(semanticLayer);
            }

            return semantics;
        }

        /// <summary>
        /// Analyze the semantic layer
        /// </summary>
        private void AnalyzeSemanticLayer(SemanticLayerElement semanticLayer, DataSet dataset, string databaseName, string Technology) {
            // Any missing link in the designer state chain leaves the column list null, so no
            // field is matched.
            List<ColumnExpression> columnExpressions = dataset.Query.DesignerState?.QueryDefinition?.SelectedColumns?.Columns;
            // This same command text is stored on each object and on each column it creates.
            string sqlValue = dataset.Query.CommandText;

            //for each field, find the column expression whose name matches the field name.
            foreach (Field field in dataset.Fields.Field) {
                // Tries the bare column name first, then owner and column joined by "_": field
                // "ORDERS_ID" matches owner "ORDERS", column "ID" when no column is named
                // "ORDERS_ID". Fields with no match get no object.
                ColumnExpression columnEx = columnExpressions?.FirstOrDefault(c => c.ColumnName == field.Name) ?? columnExpressions?.FirstOrDefault(c => field.Name == c.ColumnOwner + "_" + c.ColumnName);
                if (columnEx != null) {
                    CreateSemanticLayerObjectAndAddToSemantcLayer(semanticLayer, columnEx, field, sqlValue, databaseName, Technology);
                }
            }
        }

        /// <summary>
        /// Gets worksheets based on the charts and associfate to a sematicLayer
        /// </summary>
        public List<WorksheetElement> GetWorksheetsAndAssociatedToSemanticLayer(List<SemanticLayerElement> semantics) {
            List<WorksheetElement> worksheets = new List<WorksheetElement>();
            // Only the body of the report section is read for charts.
            List<Chart> charts = _report.ReportSections.ReportSection.Body.ReportItems.Chart;

            if (charts != null) {
                foreach (Chart chart in charts) {
                    // The caption of the first chart title becomes the name; without a title the
                    // chart name is used.
                    string title = chart?.ChartTitles?.ChartTitle?.First()?.Caption;
                    WorksheetElement worksheet = new WorksheetElement();
                    worksheet.Uid = _report.ReportID + "@" + chart.Name;
                    worksheet.Name = title ?? chart.Name;
                    worksheet.Technology = "Power BI";
                    worksheet.InternalIdentifiant = $"{_report.ReportServerUrl}.{_report.ReportID}.{chart.Name}";
                    // The chart is tied to the layer whose name equals its dataset name; a null
                    // result makes every link call below do nothing.
                    SemanticLayerElement semantic = semantics.FirstOrDefault(c => c.Name == chart.DataSetName);

                    // Category and series members link through the field referenced in their Label
                    // expression.
                    var categoryMembers = chart.ChartCategoryHierarchy?.ChartMembers?.ChartMember;
                    if (categoryMembers != null) {
                        foreach (ChartMember chartMember in categoryMembers) {
                            AssociatedWorksheetToSemanticLayer(worksheet, semantic, chartMember.Label);
                        }
                    }

                    var seriesMembers = chart.ChartSeriesHierarchy?.ChartMembers?.ChartMember;
                    if (seriesMembers != null) {
                        foreach (ChartMember chartMember in seriesMembers) {
                            AssociatedWorksheetToSemanticLayer(worksheet, semantic, chartMember.Label);
                        }
                    }

                    //Get the value of Y
                    var seriesCollection = chart.ChartData?.ChartSeriesCollection;
                    // For each data points group only the first data point's Y expression is used
                    // to link a field.
                    if (seriesCollection != null)
                        foreach (ChartSeries chartSeries in seriesCollection)
                            foreach (ChartDataPoints chartDataPoints in chartSeries.ChartDataPoints)
                                AssociatedWorksheetToSemanticLayer(worksheet, semantic, chartDataPoints.ChartDataPoint.First()?.ChartDataPointValues.Y);

                    worksheets.Add(worksheet);
                }
            }

            return worksheets;
        }

        /// <summary>
        /// Associated worksheet to semantic layer
        /// </summary>
        public void AssociatedWorksheetToSemanticLayer(WorksheetElement workSheet, SemanticLayerElement semantic, string labelColumn) {
            // A chart whose dataset has no layer keeps an empty worksheet.
            if (semantic == null)
                return;

            string fieldName = GetFieldName(labelColumn);
            // Object names are field names, so label "Fields!REF_AN.Value" yields "REF_AN" and
            // finds the object created for field REF_AN.
            SemanticLayerObjectElement semanticLayerObject = semantic.SemanticLayerObjects.FirstOrDefault(c => c.Name == fieldName);
            // The Contains check keeps a field that is used by several members or series linked
            // once.
            if (semanticLayerObject != null && !workSheet.SemanticLayerObjects.Contains(semanticLayerObject))
                workSheet.AddElement(semanticLayerObject);
        }

        /// <summary>
        /// Gets the name of the column of the label
        /// </summary>
        /// <exemple>Label = Fields!REF_AN.Value</exemple>
        private string GetFieldName(string label) {
            // Regex.Match finds the first occurrence anywhere, so "=Sum(Fields!AMOUNT.Value)"
            // yields "AMOUNT"; the name stops at the first dot.
            string pattern = @"Fields!(?<fieldName>[^.]+)\.Value";
            // A null label is matched as empty text, so it links to no object.
            Match match = Regex.Match(label ?? string.Empty, pattern);

            if (match.Success) {
                return match.Groups["fieldName"].Value;
            }
            // With no field reference the empty name only matches an object whose name is empty.
            return string.Empty;
        }


        /// <summary>
        /// Creates the SemanticLayerObject and adds to semanticLayer
        /// </summary>
        private void CreateSemanticLayerObjectAndAddToSemantcLayer(SemanticLayerElement semanticLayer, ColumnExpression columnEx, Field field, string sqlValue, string databaseName, string databaseTechnology) {
            SemanticLayerObjectElement semanticLayerObject = new SemanticLayerObjectElement();
            semanticLayerObject.Name = field.Name;
            semanticLayerObject.Technology = "Power BI";
            // Extends the layer Uid, e.g. "R1@Sales" and field "Amount" give "R1@Sales@Amount".
            semanticLayerObject.Uid = semanticLayer.Uid + "@" + field.Name;
            semanticLayerObject.TypeObject = field.TypeName;
            semanticLayerObject.FormuleSelect = sqlValue;
            // The data field sits between the layer identifier and the field name, so two fields
            // with the same name but different data fields keep distinct identifiers.
            semanticLayerObject.InternalIdentifiant = $"{semanticLayer.InternalIdentifiant}.{field.DataField}.{field.Name}";
            // Each object carries exactly one column, built from the matched column expression.
            semanticLayerObject.AddElement(ExtractColumnElement(columnEx, field.DataField, sqlValue, databaseName, databaseTechnology));

            if (!semanticLayer.SemanticLayerObjects.Contains(semanticLayerObject)) {
                semanticLayer.AddElement(semanticLayerObject);
            }
        }

        /// <summary>
        /// Convert in ColumnElement
        /// </summary>
        private ColumnElement ExtractColumnElement(ColumnExpression columnExpression, string fieldName, string sqlValue, string databaseName, string databaseTechnology) {
            ColumnElement column = new ColumnElement();
            column.Name = columnExpression.ColumnName;
            column.Alias = fieldName;
            // Builds the chain column, SQL query, schema from the column expression, then database
            // with the resolved name and technology.
            column.SQLalacarte = new SQLalacarteElement { SqlQuery = sqlValue, Schema = new SchemaElement { Name = columnExpression.Schema, Database = new DatabaseElement { Name = databaseName, Technology = databaseTechnology } } };
            return column;
        }

        /// <summary>
        /// gets the name of the database for a connectionstring.
        /// </summary>
        private string GetDatabaseName(string connectString, string technology) {
            // Null or empty strings, including a missing data source, give an empty name.
            if (string.IsNullOrEmpty(connectString))
                return string.Empty;

            // The technology text must equal what DataFormatter returns; SQL Server takes the
            // Initial Catalog as the database name.
            if (technology == "Sql Server")
                return new SqlConnectionStringBuilder(connectString).InitialCatalog;
            // Oracle takes the Data Source value as the name.
            if (technology == "Oracle")
                return new OracleConnectionStringBuilder(connectString).DataSource;

            // Other providers are parsed generically; key lookup in DbConnectionStringBuilder
            // ignores case.
            DbConnectionStringBuilder csBuilder = new DbConnectionStringBuilder {
                ConnectionString = connectString
            };

            // If there is no Database key, or its value is null, the whole connection string is
            // returned as the name.
            return csBuilder.TryGetValue("Database", out object database) ? database?.ToString() ?? connectString : connectString;
        }

        /// <summary>
        /// Gets the corresponding technology name based on a data provider.
        /// </summary>
        private string GetDatabaseTechnology(string dataProvider) {
            // The same mapping serves both the report's data provider and a shared data source's
            // type.
            return DataFormatter.GetFormattedTechnologyName(dataProvider);
        }
    }
}

/*
 * Plain classes that the JSON answers are read into. Each collection wrapper exposes the answer's
 * value array as a List. WorkspacesPost carries a workspaces string array, and ScanRequest holds
 * an id and a status string.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CalreVik.Connectivity.PowerBI.Model
{
    // Answers of the Power BI REST API (api.powerbi.com, lower-case names) and of the Power BI
    // Report Server REST API v2.0 (Pascal-case names), read with JsonConvert.

    public class WorkSpaces
    {
        /// <summary>
        /// The property name stays lower-case to mirror the JSON field. JsonConvert matches names
        /// without regard to case when reading, so the case is not what makes the match.
        /// </summary>
        public List<WorkSpace> value { get; set; }
    }

    public class WorkSpace
    {
        public string id { get; set; }
        public string name { get; set; }
    }

    public class Reports
    {
        public List<Report> value { get; set; }
    }

    public class Report
    {
        public string id { get; set; }
        public string name { get; set; }
        public string datasetId { get; set; }
        public string appId { get; set; }
        public string description { get; set; }
        public string webUrl { get; set; }
        /// <summary>
        /// Nullable, so a JSON null reads as null instead of raising a conversion error; a missing
        /// field also leaves null.
        /// </summary>
        public DateTime? createdDateTime { get; set; }
        public DateTime? modifiedDateTime { get; set; }
    }

    public class WorkspacesPost
    {
        public string[] workspaces { get; set; }
    }

    public class ScanRequest
    {
        public string id { get; set; }
        public string status { get; set; }
    }

    public class Folders
    {
        /// <summary>
        /// The Pascal-case Value still picks up a lower-case value field, because JsonConvert
        /// ignores case when matching names on read.
        /// </summary>
        public List<Folder> Value { get; set; }
    }

    public class Folder
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public string ParentFolderId { get; set; }
    }

    public class CatalogItems
    {
        public List<CatalogItem> Value { get; set; }
    }

    public class CatalogItem
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public string Type { get; set; }
        public DateTime? CreatedDate { get; set; }
        public DateTime? ModifiedDate { get; set; }
    }

    public class DataSets
    {
        /// <summary>
        /// This DataSet is the JSON model. Code in the ReportRdl namespace resolves DataSet to its
        /// own XML class instead.
        /// </summary>
        public List<DataSet> Value { get; set; }
    }

    public class DataSet
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
    }

    public class DataSources
    {
        /// <summary>
        /// Reuses the DataSource class of the ReportRdlModel namespace. Items from this answer can
        /// therefore be assigned directly to SharedDataSetFile.DataSource.
        /// </summary>
        public List<ReportRdlModel.DataSource> Value { get; set; }
    }

    /// <summary>
    /// Content (.rsds) of a shared data source of the Report Server.
    /// </summary>
    [XmlRoot("DataSourceDefinition", Namespace = "http://schemas.microsoft.com/sqlserver/reporting/2006/03/reportdatasource")]
    public class DataSourceDefinition
    {
    }
}

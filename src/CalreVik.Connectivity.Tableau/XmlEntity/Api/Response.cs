/*
 * Maps the tsResponse body of the Tableau REST API onto objects read by XmlSerializer. Response
 * has one optional member per kind of listing, and each member is null when its element is absent
 * from the answer. Projects and Views wrap the repeated child elements in lists.
 */
using System.Xml.Serialization;
using CalreVik.Connectivity.Tableau.XmlEntity.DataSources;
using Tableau.XmlEntity.Api;

namespace CalreVik.Connectivity.Tableau.XmlEntity.Api
{
    /// <summary>
    /// Body of a listing answer of the REST API; only the list asked for is filled.
    /// </summary>
    [XmlRoot("tsResponse", Namespace = "http://tableau.com/api")]
    public class Response
    {
        [XmlElement("pagination")]
        public Pagination Pagination { get; set; }

        [XmlElement("workbooks")]
        public Workbooks Workbooks { get; set; }

        [XmlElement("views")]
        public Views Views { get; set; }

        [XmlElement("datasources")]
        public DataSources.DataSources DataSources { get; set; }

        [XmlElement("projects")]
        public Projects Projects { get; set; }
    }

    /// <summary>
    /// XmlSerializer refuses two types with the same XML type name in one namespace, so the rename
    /// lets this class be used beside its base class, which is also named Pagination.
    /// </summary>
    [XmlType("responsePagination")]
    public class Pagination : global::Tableau.XmlEntity.Api.Pagination
    {
    }

    public class Projects
    {
        [XmlElement("project")]
        public List<Project> Project { get; set; } = new List<Project>();
    }

    [XmlRoot("project")]
    public class Project
    {
        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("parentProjectId")]
        public string ParentProjectId { get; set; }

        /// <summary>
        /// Path of the project from the root ("A/B/C"), filled by the traverse.
        /// </summary>
        [XmlIgnore]
        public string Repository { get; set; }
    }

    public class Views
    {
        [XmlElement("view")]
        public List<Workbook.DataSources.View> View { get; set; } = new List<Workbook.DataSources.View>();
    }
}

namespace Tableau.XmlEntity.Api
{
    [XmlRoot("view")]
    public class View
    {
        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("contentUrl")]
        public string ContentUrl { get; set; }

        [XmlElement("workbook")]
        public WorkBookProject Workbook { get; set; }
    }
}

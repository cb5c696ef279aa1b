/*
 * XML shapes for paged workbook listings from the Tableau REST API, read with XmlSerializer.
 * Workbooks holds a list of workbook elements, and each WorkBook carries its owning project as a
 * nested project element. All workbook attributes are kept as strings, so anything numeric or
 * time-based is converted later by whoever reads them.
 */
using System.Xml.Serialization;

namespace Tableau.XmlEntity.Api
{
    /// <summary>
    /// Paging counters taken from XML attributes. totalAvailable and pageSize together give the
    /// number of pages to request.
    /// </summary>
    [XmlRoot("pagination")]
    public class Pagination
    {
        [XmlAttribute("pageNumber")]
        public int PageNumber { get; set; }

        [XmlAttribute("totalAvailable")]
        public int TotalAvailable { get; set; }

        [XmlAttribute("pageSize")]
        public int PageSize { get; set; }
    }

    [XmlRoot("project")]
    public class WorkBookProject
    {
        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlAttribute("name")]
        public string Name { get; set; }
    }

    [XmlRoot("workbook")]
    public class WorkBook
    {
        [XmlAttribute("id")]
        public string Id { get; set; }

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("contentUrl")]
        public string ContentUrl { get; set; }

        [XmlAttribute("webpageUrl")]
        public string WebpageUrl { get; set; }

        [XmlAttribute("showTabs")]
        public string ShowTabs { get; set; }

        [XmlAttribute("size")]
        public string Size { get; set; }

        /// <summary>
        /// CreatedAt and UpdatedAt stay raw text here; TableauDiscoverService turns them into
        /// DateTime values with DateTime.Parse.
        /// </summary>
        [XmlAttribute("createdAt")]
        public string CreatedAt { get; set; }

        [XmlAttribute("updatedAt")]
        public string UpdatedAt { get; set; }

        [XmlAttribute("encryptExtracts")]
        public string EncryptExtracts { get; set; }

        [XmlAttribute("defaultViewId")]
        public string defaultViewId { get; set; }

        [XmlElement("project")]
        public WorkBookProject Project { get; set; }
    }

    [XmlRoot("workbooks")]
    public class Workbooks
    {
        [XmlElement("workbook")]
        public List<WorkBook> WorkBook { get; set; }
    }
}

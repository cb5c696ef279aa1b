using System.Xml.Serialization;
using CalreVik.Connectivity.Tableau.XmlEntity.Workbook.DataSources;

namespace CalreVik.Connectivity.Tableau.XmlEntity.DataSources
{
    /// <summary>
    /// A "datasources" element: the list of the REST API and the data sources of a workbook file.
    /// </summary>
    public class DataSources
    {
        [XmlElement("datasource")]
        public List<Datasource> DataSource { get; set; } = new List<Datasource>();
    }
}

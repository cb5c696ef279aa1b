/*
 * Reads the identifying attributes of a connection file's root element into public properties.
 * Analyze must be called before the properties are read, and all five attributes must be present
 * or it throws. This class never sets Database.
 */
using System.IO;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;

namespace CalreVik.Connectivity.SAPBIIdt.Analyse
{
    public class AnalyzeCns : AnalyzeUnx
    {
        public AnalyzeCns(FileInfo info) : base(info)
        {
        }

        // From attributes
        #region Parameters

        public string Id { get; set; }

        public string Cuid { get; set; }

        public string ServerName { get; set; }

        public string Name { get; set; }

        public string Path { get; set; }

        public DatabaseElement Database { get; set; }

        #endregion

        public void Analyze()
        {
            Id = Document.DocumentElement.Attributes["xmi:id"].InnerXml;
            Cuid = Document.DocumentElement.Attributes["identifier"].InnerXml;
            Name = Document.DocumentElement.Attributes["businessName"].InnerXml;
            ServerName = Document.DocumentElement.Attributes["serverName"].InnerXml;
            Path = Document.DocumentElement.Attributes["path"].InnerXml;
        }
    }
}

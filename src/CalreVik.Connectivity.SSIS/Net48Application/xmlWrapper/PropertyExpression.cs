/*
 * Maps SSIS connection manager XML in the Dts namespace onto objects for XmlSerializer.
 * ConnectionManager and ObjectData refer to each other, so the one class reads both an outer
 * connection manager element and the ConnectionManager nested inside its ObjectData, each instance
 * filling only the attributes its element carries. PropertyExpression entries pair a property name
 * with its expression text.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CalreVik.Connectivity.SSIS.Net48Application.xmlWrapper
{
    [XmlRoot("PropertyExpression", Namespace = "www.microsoft.com/SqlServer/Dts")]
    public class PropertyExpression
    {
        [XmlAttribute("Name", Namespace = "www.microsoft.com/SqlServer/Dts", Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public string Name { get; set; }
        [XmlText]
        public string Text { get; set; }
    }

    [XmlRoot("ConnectionManager", Namespace = "www.microsoft.com/SqlServer/Dts")]
    public class ConnectionManager
    {
        /// <summary>
        /// Parsed as an int: an absent attribute leaves 0, and non-numeric text makes
        /// deserialization fail.
        /// </summary>
        [XmlAttribute(Namespace = "www.microsoft.com/SqlServer/Dts", Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public int ConnectRetryCount { get; set; }
        [XmlAttribute(Namespace = "www.microsoft.com/SqlServer/Dts", Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public int ConnectRetryInterval { get; set; }
        [XmlAttribute(Namespace = "www.microsoft.com/SqlServer/Dts", Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public string ConnectionString { get; set; }
        /// <summary>
        /// There is no wrapper element, so each qualified PropertyExpression child becomes one list
        /// entry, in document order.
        /// </summary>
        [XmlElement(Namespace = "www.microsoft.com/SqlServer/Dts", Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public List<PropertyExpression> PropertyExpression { get; set; }
        [XmlElement("ObjectData")]
        public ObjectData ObjectData { get; set; }
        [XmlAttribute(Namespace = "www.microsoft.com/SqlServer/Dts", Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public string DTS { get; set; }
        [XmlAttribute(Namespace = "www.microsoft.com/SqlServer/Dts", Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public string ObjectName { get; set; }
        [XmlAttribute(Namespace = "www.microsoft.com/SqlServer/Dts", Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public string DTSID { get; set; }
        [XmlAttribute(Namespace = "www.microsoft.com/SqlServer/Dts", Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public string CreationName { get; set; }
        /// <summary>
        /// Captures any character content placed directly inside the element, apart from its child
        /// elements and attributes.
        /// </summary>
        [XmlText]
        public string Text { get; set; }
    }

    [XmlRoot("ObjectData", Namespace = "www.microsoft.com/SqlServer/Dts")]
    public class ObjectData
    {
        [XmlElement("ConnectionManager")]
        public ConnectionManager ConnectionManager { get; set; }
    }
}

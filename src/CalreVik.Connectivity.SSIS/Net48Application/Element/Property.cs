/*
 * Maps SSIS parameter XML onto objects for XmlSerializer. A Parameters element holds repeated
 * Parameter elements, each Parameter holds one Properties element, and that holds repeated
 * Property elements whose Name attribute and text carry one setting each. Every element and
 * attribute here is bound to the SSIS namespace.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CalreVik.Connectivity.SSIS.Net48Application.Element
{
    [XmlRoot(ElementName = "Property", Namespace = "www.microsoft.com/SqlServer/SSIS")]
    public class Property
    {
        /// <summary>
        /// Qualified form means the attribute must carry the namespace prefix, as in SSIS:Name; a
        /// bare Name attribute is not matched and the property stays null.
        /// </summary>
        [XmlAttribute(AttributeName = "Name", Namespace = "www.microsoft.com/SqlServer/SSIS", Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public string Name { get; set; }
        /// <summary>
        /// XmlText collects the element's character content, which is the value paired with Name.
        /// </summary>
        [XmlText]
        public string Text { get; set; }
    }

    [XmlRoot(ElementName = "Properties", Namespace = "www.microsoft.com/SqlServer/SSIS")]
    public class Properties
    {
        /// <summary>
        /// There is no wrapper element: each Property child directly under Properties becomes one
        /// list entry, in document order.
        /// </summary>
        [XmlElement(ElementName = "Property", Namespace = "www.microsoft.com/SqlServer/SSIS", Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public List<Property> Property { get; set; }
    }

    [XmlRoot(ElementName = "Parameter", Namespace = "www.microsoft.com/SqlServer/SSIS")]
    public class Parameter
    {
        [XmlElement(ElementName = "Properties", Namespace = "www.microsoft.com/SqlServer/SSIS", Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public Properties Properties { get; set; }
        [XmlAttribute(AttributeName = "Name", Namespace = "www.microsoft.com/SqlServer/SSIS", Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public string Name { get; set; }
        [XmlText]
        public string Text { get; set; }
    }

    [XmlRoot(ElementName = "Parameters", Namespace = "www.microsoft.com/SqlServer/SSIS")]
    public class Parameters
    {
        [XmlElement(ElementName = "Parameter", Namespace = "www.microsoft.com/SqlServer/SSIS", Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public List<Parameter> Parameter { get; set; }
        [XmlAttribute(AttributeName = "SSIS", Namespace = "http://www.w3.org/2000/xmlns/", Form = System.Xml.Schema.XmlSchemaForm.Qualified)]
        public string SSIS { get; set; }
        [XmlText]
        public string Text { get; set; }
    }
}

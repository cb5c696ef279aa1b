/*
 * Maps a node element of a metadata schema document into a tree. Each node carries identifying
 * attributes, attribute and configuration children, and nested nodes of the same type.
 * GetChildNodeByUid looks up a direct child by its id.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CalreVik.Connectivity.Stambia.Elements.SchemaSubElements
{
   [XmlRoot(ElementName = "node", Namespace = "http://www.stambia.com/md")]
   public class Node
    {
        /// <summary>
        /// Unlike the other attributes, ref is qualified with the node element's namespace, so in
        /// the XML it must carry that namespace's prefix.
        /// </summary>
        [XmlAttribute(AttributeName = "ref", Form = System.Xml.Schema.XmlSchemaForm.Qualified, Namespace = "http://www.stambia.com/md")]
        public string Ref { get; set; }
        [XmlAttribute(AttributeName = "defType", Namespace = "")]
        public string DefType { get; set; }
        [XmlAttribute(AttributeName = "id", Namespace = "")]
        public string Id { get; set; }
        [XmlAttribute(AttributeName = "name", Namespace = "")]
        public string Name { get; set; }
        [XmlAttribute(AttributeName = "position", Namespace = "")]
        public string Position { get; set; }
        [XmlElement(ElementName = "attribute", Namespace = "")]
        public List<Attribute> Attributes { get; set; }
        [XmlElement(ElementName = "configuration", Namespace = "")]
        public List<Configuration> Configurations { get; set; }
        [XmlElement(ElementName = "node", Namespace = "")]
        public List<Node> Nodes { get; set; }


        /// <summary>
        /// Recherche un noeud dans la liste des noeud fils
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public Node GetChildNodeByUid(string uid)
        {
            // Searches only the immediate Nodes list, which must not be null, and returns the
            // first child whose Id equals uid by ordinal comparison, or null when none match;
            // deeper descendants are not searched.
            Node findNode = this.Nodes.Find(n => n.Id == uid);
            if (findNode != null)
            {
                return findNode;
            }
            return null;
        }
    }
}

/*
 * Walks the business layer XML of a universe and turns its folders, dimensions, measures and
 * filters into semantic layer objects that are added to a SemanticLayerElement. Analyze first
 * records the prompts, then visits each root business item. Folders recurse through
 * AnalyseXmlFolderNode, building a backslash-separated directory path, and the other item kinds go
 * to AnalyseXmlObjetNode. Each object's select formula is rebuilt from its parsed expression parts
 * by RebuildExpression, which resolves column references through the AnalyzeDfx given to Analyze
 * and attaches their source elements to the object. That AnalyzeDfx is kept in a field, so Analyze
 * must run before the object and formula methods can use it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;

namespace CalreVik.Connectivity.SAPBIIdt.Analyse
{
    public class AnalyzeBlx : AnalyzeUnx
    {
        /// <summary>
        /// Lets the XPath in GetFullNameObjet match xmi:id attributes; the plain attribute indexers
        /// such as Attributes["xsi:type"] match by qualified name and do not go through this
        /// manager.
        /// </summary>
        private readonly XmlNamespaceManager _nsManager;
        /// <summary>
        /// Set by Analyze and read by RebuildExpression to resolve column references, so it stays
        /// null until Analyze has run.
        /// </summary>
        private AnalyzeDfx _analyseDfx;

        /// <summary>
        /// Maps a prompt's xmi:id to its businessName and is filled during Analyze; Dictionary.Add
        /// throws on an id that is already present, which includes a second Analyze call on the
        /// same instance.
        /// </summary>
        private readonly Dictionary<string, string> _dicOfPrompt = new Dictionary<string, string>();
        public AnalyzeBlx(FileInfo info) : base(info)
        {
            // Built on the base Document's name table, which XmlNamespaceManager needs in order to
            // serve XPath queries on that document.
            _nsManager = new XmlNamespaceManager(Document.NameTable);
            _nsManager.AddNamespace("xmi", "http://www.omg.org/XMI");
            _nsManager.AddNamespace("xsi", "http://www.w3.org/TR/REC-html40");
            _nsManager.AddNamespace("binding", "http://com.businessobjects.mds.universe.binding");
            _nsManager.AddNamespace("business", "http://com.businessobjects.mds.universe.business");
            _nsManager.AddNamespace("expression", "http://com.businessobjects.mds.toolkit.expression");
            _nsManager.AddNamespace("format", "http://com.businessobjects.mds.toolkit.format");
            _nsManager.AddNamespace("lov", "http://com.businessobjects.mds.universe.lov");
            _nsManager.AddNamespace("universe", "http://com.businessobjects.mds.universe");

        }

        /// <summary>
        /// Stores dfx for later formula resolution, reads the prompt list, then analyses each
        /// top-level business item in document order; items whose xsi:type is none of the four
        /// listed kinds are skipped.
        /// </summary>
        public void Analyze(AnalyzeDfx dfx, SemanticLayerElement semanticLayerElement)
        {
            // With no root element nothing is read and semanticLayerElement is left unchanged.
            if (Document.DocumentElement == null)
            {
                Logger.Debug("DocumentEement is null for the document: " + Document.Name);
                return;
            };
            _analyseDfx = dfx;

            var prompts = Document.DocumentElement.SelectNodes("prompts");
            foreach (XmlNode promptNode in prompts)
            {
                // Each prompt needs both xmi:id and businessName; a missing attribute makes the
                // indexer return null and this line throw, and Analyze has no catch of its own.
                _dicOfPrompt.Add(promptNode.Attributes["xmi:id"].InnerXml, promptNode.Attributes["businessName"].InnerXml);
            }

            // At root level, folders, dimensions, measures and filters are handled, as inside
            // folders.
            var folderNodes = Document.DocumentElement.SelectNodes("rootFolder/businessItems");
            foreach (XmlNode folderNode in folderNodes)
            {
                // A root item without xsi:type throws here in the same way and ends the whole
                // analysis.
                switch (folderNode.Attributes["xsi:type"].InnerXml)
                {
                    case "business:Folder":
                        AnalyseXmlFolderNode(folderNode, semanticLayerElement);
                        break;
                    case "business:Dimension":
                    case "business:Measure":
                    case "business:Filter":
                        AnalyseXmlObjetNode(folderNode, semanticLayerElement);
                        break;
                }
            }
        }

        /// <summary>
        /// Recursively walks one folder and passes the accumulated path down. For example, folder
        /// Sales inside root folder Customer gives Customer\Sales to its children. An exception is
        /// logged and stops only the rest of this folder; child folders and objects catch their own
        /// errors.
        /// </summary>
        private void AnalyseXmlFolderNode(XmlNode tmpNode, SemanticLayerElement semanticLayerElement, string parent = "")
        {
            try
            {
                var name = tmpNode.Attributes["businessName"].InnerXml;

                var parentTmp = parent + "\\" + name;

                // At the top level the path is just the folder name, so it has no leading
                // backslash.
                if (string.IsNullOrEmpty(parent))
                {
                    parentTmp = name;
                }

                var childsNode = tmpNode.SelectNodes("businessItems");
                foreach (XmlNode childNode in childsNode)
                {
                    switch (childNode.Attributes["xsi:type"].InnerXml)
                    {
                        case "business:Folder":
                            AnalyseXmlFolderNode(childNode, semanticLayerElement, parentTmp);
                            break;
                        case "business:Dimension":
                        case "business:Measure":
                        case "business:Filter":
                            AnalyseXmlObjetNode(childNode, semanticLayerElement, parentTmp);
                            break;
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception.Message + " " + exception.StackTrace);
            }
        }

        /// <summary>
        /// Builds one SemanticLayerObjectElement from an item's attributes and bindings and adds it
        /// to semanticLayerElement. Only businessName is required; every other attribute falls back
        /// to a default. Any failure is logged, and that object is then not added.
        /// </summary>
        private void AnalyseXmlObjetNode(XmlNode tmpNode, SemanticLayerElement semanticLayerElement, string parent = "")
        {
            try
            {
                var semanticLayerObject = new SemanticLayerObjectElement
                {
                    Technology = "SAPBIUnivers",
                    Name = tmpNode.Attributes["businessName"].InnerXml
                };

                var comment = string.Empty;

                if (tmpNode.Attributes["description"] != null)
                {
                    comment = tmpNode.Attributes["description"].InnerXml;
                }

                semanticLayerObject.ProviderComment = comment;
                semanticLayerObject.Directory = parent;

                var type = "Information";
                if (tmpNode.Attributes["xsi:type"] != null)
                {
                    // Strips the prefix, so business:Measure becomes Measure; this qualification
                    // also becomes part of InternalIdentifiant below.
                    type = tmpNode.Attributes["xsi:type"].InnerXml.Replace("business:", "");
                }

                semanticLayerObject.Qualification = type;

                var dataType = "";
                if (tmpNode.Attributes["dataType"] != null)
                {
                    dataType = tmpNode.Attributes["dataType"].InnerXml;
                }

                semanticLayerObject.TypeObject = dataType;

                var uid = "";
                if (tmpNode.Attributes["identifier"] != null)
                {
                    uid = tmpNode.Attributes["identifier"].InnerText;
                }

                semanticLayerObject.Uid = uid;
                // Example: parent identifier U1, identifier ABC and type Dimension give
                // U1.ABC(Dimension); with no identifier the result is U1.(Dimension), so items
                // lacking one can end up with equal ids.
                semanticLayerObject.InternalIdentifiant = semanticLayerElement.InternalIdentifiant + "." + semanticLayerObject.Uid + "(" + semanticLayerObject.Qualification + ")";

                var isVisible = true;

                if (tmpNode.Attributes["state"] != null)
                {
                    // Only the exact state value Hidden hides the object; any other value, or no
                    // state at all, leaves it visible.
                    isVisible = tmpNode.Attributes["state"].InnerXml != "Hidden";
                }

                semanticLayerObject.Visible = isVisible;

                var formulaSelect = "";

                // The raw expression attribute is the fallback select formula if no rebuilt text
                // replaces it.
                if (tmpNode.SelectSingleNode("bindings/result") != null
                    && tmpNode.SelectSingleNode("bindings/result").Attributes["expression"] != null)
                {
                    formulaSelect = tmpNode.SelectSingleNode("bindings/result").Attributes["expression"].InnerXml;
                }

                // The rebuild has its own try, so a failing rebuild keeps the raw expression and
                // the object is still added. Sources that RebuildExpression attached before
                // failing stay on the object.
                try
                {
                    if (tmpNode.SelectSingleNode("bindings/result") != null)
                    {
                        var recalculatedFormula = RebuildExpression(tmpNode.SelectSingleNode("bindings/result"), semanticLayerObject);
                        // The rebuilt text replaces the raw one only when it is non-empty; an
                        // empty result, for example after an AWARE_CALL reference, keeps the raw
                        // expression.
                        if (formulaSelect != recalculatedFormula && !string.IsNullOrEmpty(recalculatedFormula))
                        {
                            formulaSelect = recalculatedFormula;
                        }
                    }                    
                }
                catch (Exception e)
                {
                    Logger.Error(e.Message + " " + e.StackTrace);
                }


                semanticLayerObject.FormuleSelect = formulaSelect;

                var formulaWhere = "";

                if (tmpNode.SelectSingleNode("bindings/filter") != null
                    && tmpNode.SelectSingleNode("bindings/filter").Attributes["expression"] != null)
                {
                    formulaWhere = tmpNode.SelectSingleNode("bindings/filter").Attributes["expression"].InnerXml;
                }

                semanticLayerObject.FormuleWhere = formulaWhere;

                // Nested attributes items become separate objects with the same directory as this
                // item; each is added before this one, because this object is added only after the
                // loop.
                var childNodes = tmpNode.SelectNodes("attributes");
                foreach (XmlNode childNode in childNodes)
                {
                    AnalyseXmlObjetNode(childNode, semanticLayerElement, parent);
                }

                semanticLayerElement.AddElement(semanticLayerObject);
            }
            catch (Exception exception)
            {
                Logger.Error(exception.Message + " " + exception.StackTrace);
            }
        }

        private string RebuildExpression(XmlNode node, SemanticLayerObjectElement semanticLayerObject)
        {
            var calcul = "";
            foreach (XmlNode formulaPart in node.ChildNodes)
            {
                var type = formulaPart.Attributes["xsi:type"]?.InnerXml;
                switch (type)
                {
                    case "expression:ParsedReferencePart":
                        // A reference part without a referencedObject child carrying href is read
                        // as a reference to another business object, described only by its own
                        // attributes.
                        if (formulaPart.SelectSingleNode("referencedObject") == null ||
                            formulaPart.SelectSingleNode("referencedObject").Attributes["href"] == null)
                        {
                            if (formulaPart.Attributes["referenceType"] != null)
                            {
                                if (formulaPart.Attributes["referenceType"].InnerXml == "OBJECT_SELECT")
                                {
                                    calcul += "@Select(" + GetFullNameObjet(formulaPart.Attributes["referencedObject"].InnerXml) +
                                              ")";
                                }
                                else if (formulaPart.Attributes["referenceType"].InnerXml == "AWARE_CALL")
                                {
                                    // An AWARE_CALL reference drops everything built so far and
                                    // returns an empty string, which the caller treats as keeping
                                    // the raw expression; elements already attached to the object
                                    // remain attached.
                                    calcul = "";
                                    return calcul;
                                }
                                else
                                {
                                    calcul += " Else OBJECT_SELECT ";
                                }
                            }
                            else
                            {
                                calcul += " Else Type Ref ";
                            }

                            continue;
                        }

                        var dfxUidTmp = formulaPart.SelectSingleNode("referencedObject").Attributes["href"].InnerXml;
                        // Only the fragment after the first # is used as the dfx lookup key, so a
                        // href such as file.dfx#COL1 gives COL1.
                        if (dfxUidTmp.Contains("#"))
                        {
                            dfxUidTmp = dfxUidTmp.Split('#')[1];
                        }else
                        {
                            calcul += " Else contains#";
                            continue;
                        }
                        // Needs _analyseDfx to be set; with a null AnalyzeDfx this call throws,
                        // and the caller logs the exception and keeps the raw expression. A column
                        // that is not found is skipped and adds no text.
                        var columnElement = _analyseDfx.GetCartographyElement(dfxUidTmp);
                        if (columnElement == null)
                        {
                            continue;
                        }

                        calcul += columnElement.TableName + "." + columnElement.Name;

                        var sources = columnElement.GetSourceElements();
                        if (sources.Count > 0)
                        {
                            semanticLayerObject.AddElements(sources);
                        }
                        else if (columnElement.MessageElements.InformationMessages.Count > 0)
                        {
                            semanticLayerObject.MessageElements.InformationMessages.AddRange(columnElement.MessageElements.InformationMessages);
                        }
                        else
                        {
                            semanticLayerObject.AddElement(columnElement);
                        }

                        break;
                    case "expression:ParsedTextPart":
                        calcul += formulaPart.Attributes["text"].InnerXml;
                        break;
                    case "expression:ParsedLocalPromptPart":
                        calcul += formulaPart.Attributes["expression"].InnerXml;
                        break;
                    default:
                        calcul += " Case Else ";
                        break;
                }
            }

            return calcul;
        }

        private string GetFullNameObjet(string cuid)
        {
            string retour = "";
            var node = Document.DocumentElement.SelectSingleNode("//*[@xmi:id='" + cuid + "']", this._nsManager);
            if (node != null)
            {
                retour = node.ParentNode.Attributes["businessName"].InnerXml + "\\" + node.Attributes["businessName"].InnerXml;
            }
            // Single quotes in the returned name are doubled, so O'Neil becomes O''Neil; the name
            // is the matched element's parent businessName plus its own, for example
            // Customer\City, or empty when no element matches.
            return retour.Replace("'", "''");
        }
    }
}

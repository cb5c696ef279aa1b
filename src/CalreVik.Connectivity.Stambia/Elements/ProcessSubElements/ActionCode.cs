/*
 * Analyses one action of a process. XML deserialization fills its attributes and children first.
 * Analyse then records linked action ids as children and takes a schema from the metadata links.
 * For three listed technologies it splits the action's code on semicolons into statements and
 * parses each kept statement with the shared StambiaBase.SqlParserService. The column lineage
 * returned is attached under a transformation cached per action Id in StambiaBase._dicTransfoOfIde
 * and hung under the current StambiaBase.PackageElement, so the caller must set that package
 * before calling Analyse. A per-instance flag turns repeat calls into no-ops.
 */
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using NLog.Targets;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace CalreVik.Connectivity.Stambia.Elements.ProcessSubElements
{
    [XmlRoot(ElementName = "actionCode")]
    public class ActionCode : StambiaBase
    {
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
        [XmlAttribute(AttributeName = "id")]
        public string Id { get; set; } = "";
        /// <summary>
        /// Defaults to true when the enable attribute is absent.
        /// </summary>
        [XmlAttribute(AttributeName = "enable")]
        public bool Enable { get; set; } = true;
        [XmlElement(ElementName = "code")]
        public Code Code { get; set; }
        [XmlAttribute(AttributeName = "technology")]
        public string Technology { get; set; }
        [XmlAttribute(AttributeName = "isBeginAction")]
        public bool IsBeginAction { get; set; }
        [XmlElement(ElementName = "parameter")]
        public List<Parameter> Parameters { get; set; }
        [XmlElement(ElementName = "link")]
        public List<Link> Links { get; set; }
        [XmlElement(ElementName = "metaDataLink")]
        public List<MetaDataLink> MetaDataLinks { get; set; }
        /// <summary>
        /// XmlSerializer ignores private members, so these three hold runtime state only: child
        /// action ids gathered from links, whether Analyse has completed, and the schema chosen
        /// from the metadata links.
        /// </summary>
        private List<string> ChildProcess { get; set; } = new List<string>();
        private bool _alreadyAnalyze = false;
        private Schema _schema;

        /// <summary>
        /// Ajoute un processus a la liste des processus fils
        /// </summary>
        /// <param name="ideMaProcess"></param>
        public void Addchild(string ideMaProcess)
        {
            // Appends without checking for duplicates, so two links to the same target are
            // recorded twice.
            ChildProcess.Add(ideMaProcess);
        }

        /// <summary>
        /// Analyse un process
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool Analyse(string path)
        {
            //Cas où il est déjà analysé
            if (this._alreadyAnalyze)
            {
                // Returns before the shared variable cache is cleared or the transformation is
                // attached again, so an action reached through several paths is analysed once.
                return true;
            }

            //Ininitalise le dico cache ici
            StambiaBase.DicoOfVariable.Clear();

            //Analyse des parametres
            foreach (Parameter parameter in this.Parameters)
            {
                AnalyseParameter(parameter);
            }

            //Analyse des liens
            foreach (Link link in this.Links)
            {
                // Each link only adds its TargetId to the child list; no other state changes.
                AnalyseLink(link);
            }

            //Analyse des metaDataLink
            foreach (MetaDataLink metaDataLink in this.MetaDataLinks)
            {
                // Metadata links run before the code is analysed because they set _schema, whose
                // Technology is handed to the SQL parser.
                AnalyseMetaDataLink(path, metaDataLink);
            }

            // Every exception inside is caught and logged there, so a failure in code analysis
            // still lets the flag below be set.
            AnalyseActionCodeCode();

            // Set only after all steps return, so an exception from the link or metadata loops
            // leaves the action unanalysed and a later call runs it again.
            this._alreadyAnalyze = true;
            // Analyse returns true on every path that reaches a return; failures from the loops
            // above surface as exceptions instead.
            return true;
        }

        /// <summary>
        /// Analyse le code de l'action code
        /// </summary>
        private void AnalyseActionCodeCode()
        {
            try
            {
                // Only these three technology values get SQL analysis; any other action is only
                // logged by name in the else branch.
                if (this.Technology == "com.indy.engine.actionCodes.JdbcActionCodeI"
                    || this.Technology == "com.indy.engine.actionCodes.SqlFileExportActionCodeI"
                    || this.Technology == "com.indy.engine.actionCodes.sqlToParameters")
                {
                    //Replacement des Variables
                    this.Code.Value = ReplaceParam(this.Code.Value).Trim();


                    // For sqlToParameters the code is an XML fragment: it must load as one
                    // document whose root has a parameter child, otherwise LoadXml throws or
                    // SelectSingleNode returns null, and the outer catch swallows the failure.
                    if (this.Technology == "com.indy.engine.actionCodes.sqlToParameters")
                    {
                        //nettoyage du sqlToParameters
                        var documentStambia = new XmlDocument();


                        documentStambia.LoadXml(Code.Value);

                        // Keeps only the inner XML of that parameter node, uppercased; the split
                        // and filters below then run on that text alone.
                        this.Code.Value = documentStambia.DocumentElement.SelectSingleNode("parameter").InnerXml.ToUpper();
                    }

                    //Indicateur de premiere passe pour l'analyse 
                    var premierPass = true;


                    // Assigned here so the variable is definitely assigned for its later uses; the
                    // real element replaces it at the first statement the filter keeps.
                    var transformationElement = new TransformationElement();
                    //for chaque portion de code vers PTD (separe à chaque ;)
                    foreach (string codeLinesArray in Code.Value.Split(';'))
                    {
                        //pour chacun des et non vide
                        if (!string.IsNullOrEmpty(codeLinesArray.Trim()))
                        {
                            // Trimmed and uppercased before the prefix checks, so the filters
                            // match regardless of case or leading spaces; for example "  collect
                            // stats on t" becomes "COLLECT STATS ON T" and is skipped.
                            var codeLinesCurrentItem = codeLinesArray.Trim().ToUpper();

                            //Néttoyage des instructions SP
                            if (   !codeLinesCurrentItem.StartsWith("COLLECT STATS") 
                                && !codeLinesCurrentItem.StartsWith("COLLECT STAT")
                                && !codeLinesCurrentItem.StartsWith("COLLECT STATISTICS")
                                && !codeLinesCurrentItem.Contains("%COM.STAMBIA.JDBC.DRIVER.FILE.MD{")
                                && !codeLinesCurrentItem.StartsWith("DROP INDEX")
                                && !codeLinesCurrentItem.StartsWith("CREATE UNIQUE INDEX")
                                && !codeLinesCurrentItem.StartsWith("CREATE JOIN INDEX")
                                && !codeLinesCurrentItem.StartsWith("CALL")
                                && !codeLinesCurrentItem.StartsWith("DROP STATS")
                                && !codeLinesCurrentItem.StartsWith("DROP JOIN INDEX")
                                && !codeLinesCurrentItem.StartsWith("ALTER TABLE"))
                            {
                                //on crée la Transformation uniquement durant la premiere passe 
                                if (premierPass)
                                {
                                    // Reached once per call, on the first statement that passes
                                    // the filter; if every statement is filtered out, no
                                    // transformation is created or attached to the package.
                                    transformationElement = new TransformationElement();

                                    if (StambiaBase._dicTransfoOfIde.ContainsKey(this.Id))
                                    {
                                        // An action Id seen before reuses its cached
                                        // transformation, so lineage from every action sharing
                                        // that Id builds up on one element.
                                        transformationElement = StambiaBase._dicTransfoOfIde[this.Id];
                                    }
                                    else
                                    {
                                        //initialisation de la transformation
                                        transformationElement.Name = this.Name;
                                        // Name and Uid both take the action name, while the cache
                                        // is keyed by Id.
                                        transformationElement.Uid = this.Name;
                                        // Stores the whole code after variable replacement, not
                                        // the single statement being parsed.
                                        transformationElement.ExpressionColumn = this.Code.Value;
                                        // Prefixes the current package's identifier: package "P1"
                                        // and action "LOAD" give "P1.LOAD"; a null PackageElement
                                        // throws here, and the outer catch handles it.
                                        transformationElement.InternalIdentifiant = $@"{StambiaBase.PackageElement.InternalIdentifiant}.{this.Name}";

                                        // Registered before any parsing, so later actions with the
                                        // same Id find this element even if every parse fails.
                                        StambiaBase._dicTransfoOfIde.Add(this.Id, transformationElement);
                                    }

                                    // Attached to the current package on each first pass,
                                    // including when the element came from the cache.
                                    StambiaBase.PackageElement.AddTargetElement(transformationElement);
                                    // Later statements of the same code reuse this element instead
                                    // of creating another.
                                    premierPass = false;
                                }




                                //le SqlParser peut rater sur une analyse mais ne doit pas repercuter ca sur l'analyse de 
                                //l'ensemble du fichier
                                IEnumerable<ICartographyElement> resultCartographyElementsSqlParsing = null;
                                try
                                {
                                    var paramTechnology = string.Empty;
                                    // Without a schema from the metadata links, or with a schema
                                    // that has no technology, the parser gets an empty technology
                                    // string.
                                    if (_schema != null && !string.IsNullOrEmpty(_schema.Technology))
                                    {
                                        paramTechnology = _schema.Technology;
                                    }

                                    // Variables are replaced again, this time on the uppercased
                                    // statement, before it reaches the parser.
                                    var sqlReplacedParam = ReplaceParam(codeLinesCurrentItem);
                                    // Each statement is parsed on its own, so one statement's
                                    // result never mixes with another's.
                                    resultCartographyElementsSqlParsing = StambiaBase.SqlParserService.Parsing(sqlReplacedParam, paramTechnology, null, false);
                                }
                                catch (Exception e)
                                {
                                    StambiaBase.Logger.Warn("Le SQL de la transformation n'a pu être analysé. " + codeLinesArray);
                                    StambiaBase.Logger.Warn(e.ToString() + " " + e.Message + " " + e.StackTrace);
                                    // Records the failure on the transformation under the key
                                    // SqlParserServiceParsing, with the exception message and
                                    // action name joined by a semicolon; the loop then moves on to
                                    // the next statement.
                                    transformationElement.MessageElements.WarningMessages.Add(new KeyValuePair<string, string>("SqlParserServiceParsing", e.Message + ";" + this.Name));
                                    resultCartographyElementsSqlParsing = null;
                                }



                                // Null after a parser failure, so that statement adds no
                                // associations.
                                if (resultCartographyElementsSqlParsing != null)
                                {
                                    //On cree les associations
                                    CreateAssociationAfterAnalyze(transformationElement, resultCartographyElementsSqlParsing);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Other technologies produce no transformation; only the action name is logged
                    // at Debug level.
                    StambiaBase.Logger.Debug(this.Name);
                }
            }
            catch (Exception e)
            {
                // Swallows everything, including XML errors and a missing package, logging only
                // the action name at Debug level, so the caller sees no failure.
                StambiaBase.Logger.Debug(this.Name);
            }
        }

        /// <summary>
        /// Cree les associations  après l'analyse
        /// </summary>
        /// <param name="transformationElement"></param>
        /// <param name="resultCartographyElementsSqlParsing"></param>
        private void CreateAssociationAfterAnalyze(TransformationElement transformationElement, IEnumerable<ICartographyElement> resultCartographyElementsSqlParsing)
        {
            // Builds one sub-transformation per pair of result column and source column: a result
            // column AMOUNT fed by columns A and B, under transformation "LOAD" with identifier
            // "P1.LOAD", yields two children, both named "LOAD AMOUNT" and identified
            // "P1.LOAD.AMOUNT".
            foreach (ICartographyElement resultElement in resultCartographyElementsSqlParsing)
            {
                var columResultElement = resultElement as ColumnElement;

                if (columResultElement == null)
                {
                    // Skips only this element; results after a non-column element are still
                    // processed.
                    continue;
                }


                // A result column with no sources adds nothing.
                foreach (ICartographyElement sourceElement in columResultElement.GetSourceElements())
                {
                    var columSourceElement = sourceElement as ColumnElement;

                    if (columSourceElement == null)
                    {
                        // Skips only this source; the other sources and results are still
                        // processed.
                        continue;
                    }

                    //creation d'un transformation de second niveau vers le SQL parser
                    var tElement = new TransformationElement()
                    {
                        Name = transformationElement.Name + " " + resultElement.Name,
                        InternalIdentifiant = transformationElement.InternalIdentifiant + "." + resultElement.Name,
                    };

                    // The result column becomes the target and the source column the source, and
                    // the sub-transformation is then placed under the action's transformation.
                    tElement.AddTargetElement(resultElement);
                    tElement.AddSourceElement(columSourceElement);
                    transformationElement.AddTargetElement(tElement);
                }
            }
        }

        /// <summary>
        /// Analyse un parameter
        /// </summary>
        /// <param name="parameter"></param>
        private void AnalyseParameter(Parameter parameter)
        {

        }

        /// <summary>
        /// Analyse un metaDataLink
        /// </summary>
        /// <param name="path"></param>
        /// <param name="metaDataLink"></param>
        private void AnalyseMetaDataLink(string path, MetaDataLink metaDataLink)
        {
            // Each metadata link overwrites _schema, so when there are several links the last one
            // in document order decides the technology used for parsing.
            var targetSchemaFile = metaDataLink.Target;
            var idFile = StambiaXmlHelper.GetIdFile(targetSchemaFile);
            // The target string yields both the file id and the uid that GetSchema uses to look up
            // the schema.
            this._schema = GetSchema(idFile, StambiaXmlHelper.GetUid(targetSchemaFile));
        }

        /// <summary>
        /// Analyse un lien
        /// </summary>
        /// <param name="link"></param>
        private void AnalyseLink(Link link)
        {
            // Stores only the linked action's id; nothing else about the link is kept.
            Addchild(link.TargetId);
        }
    }
}

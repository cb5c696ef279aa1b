using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CalreVik.Connectivity.Stambia.Elements.ProcessSubElements
{
    /// <summary>
    /// Reference from a process to another .proc or .map file. Analyse dispatches on the file type
    /// taken from TargetName.
    /// </summary>
    [XmlRoot(ElementName = "actionProcessRef")]
    public class ActionProcessRef : StambiaBase
    {
        [XmlAttribute(AttributeName = "id")]
        public string Id { get; set; }
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }
        [XmlAttribute(AttributeName = "isBeginAction")]
        public bool IsBeginAction { get; set; }
        [XmlAttribute(AttributeName = "processMap")]
        public bool ProcessMap { get; set; }
        [XmlAttribute(AttributeName = "targetName")]
        public string TargetName { get; set; }
        [XmlElement(ElementName = "link")]
        public List<Link> Links { get; set; }


        /// <summary>
        /// Analyse le fichier de reference
        /// </summary>
        /// <param name="path"></param>
        public void Analyse(string path)
        {
            //le TargetName peut etre soit un '.proc' soit un '.map'
            string target = TargetName;

            string fileId = StambiaXmlHelper.GetIdFile(target);
            string fileType = StambiaXmlHelper.GetTypeFile(target);

            //Vérification du type pour le réaliser l'algo correcte
            if (fileType.StartsWith("map"))
            {
                this.AnalyseMapFile(path);
            }

            if (fileType.StartsWith("proc"))
            {
                this.AnalyseProcFile(fileId);
            }
        }

        /// <summary>
        /// Analyse du fichier Proc pour récupérer tous les parent de packages
        /// </summary>
        /// <param name="id"></param>
        private void AnalyseProcFile(string id)
        {
            var procFileName = StambiaXmlHelper.GetNameFile(this.TargetName);
            try
            {

                // Saved so that the shared current package can be put back after the sub-process
                // has been analysed.
                var tempPackageElement = PackageElement;


                //Recuperation du Proc associé et recursive en utilisant le meme algorithme d'analyse
                Process process = StambiaBase._dicOfProess[id];

                //Une fois le proc récuperer on modifie le PackageElement en place dans le contexte de stambia
                var creatingPackageName = StambiaXmlHelper.GetNameFile(this.TargetName);


                // A package is created and added to the project even when ProcessMap is false and
                // the sub-process is not loaded.
                var packageElement = new PackageElement
                {
                    Name = creatingPackageName,
                    Uid = id,
                    InternalIdentifiant = id ?? string.Empty
                };

                StambiaBase.ProjectElement.AddTargetElement(packageElement);
                // Transformations created while the sub-process loads attach to this new package.
                PackageElement = packageElement;

                //Event d'analyse sur le fichier .proc
                if (this.ProcessMap)
                {
                    try
                    {
                        process.LoadAction(process.path);
                    }
                    finally
                    {
                        PackageElement = tempPackageElement;
                    }
                }

                // Puts the caller's package back as the current one.
                PackageElement = tempPackageElement;
            }
            catch (Exception e)
            {
                // Null-conditional, because the current package may be unset when the failure
                // happens.
                PackageElement?.MessageElements.WarningMessages.Add(new KeyValuePair<string, string>("ProcFileNotFound", procFileName));
                StambiaBase.Logger.Info("Problème de lecture pour le fichier .proc :" + id);
            }
        }

        /// <summary>
        /// Analyse du fichier Map
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private bool AnalyseMapFile(string path)
        {
            string fileId = StambiaXmlHelper.GetIdFile(TargetName);
            string mapFileName = StambiaXmlHelper.GetNameFile(TargetName);


            try
            {
                // Mappings are looked up by file id; an unknown id produces a MapFileNotFound
                // warning and false, without throwing.
                if (StambiaBase.DicOfMapping.ContainsKey(fileId))
                {
                    StambiaBase.DicOfMapping[fileId].Analyze(mapFileName,fileId);
                }
                else
                {
                    StambiaBase.Logger.Info($@"Problème de lecture {path}/{mapFileName}.map");
                    PackageElement.MessageElements.WarningMessages.Add(new KeyValuePair<string, string>("MapFileNotFound",path + "/" + mapFileName));
                    return false;
                }


            }
            catch (Exception e)
            {
                StambiaBase.Logger.Warn($@"Problème prendant l'analyse du fichier .map {path}/{mapFileName}.map");
                StambiaBase.Logger.Warn(e.ToString() + " " + e.Message + " " + e.StackTrace);
                // Failures during mapping analysis get the same MapFileNotFound key as a missing
                // file.
                PackageElement.MessageElements.WarningMessages.Add(new KeyValuePair<string, string>("MapFileNotFound", path + "/" + mapFileName));
                return false;
            }


            return true;
        }
    }
}

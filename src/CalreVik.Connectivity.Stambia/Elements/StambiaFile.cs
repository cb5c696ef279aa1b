/*
 * Loads Stambia XML files and reads values from their nodes. StambiaFile loads the document at
 * construction and records through IsFileExist whether loading succeeded. ProcFile then reads
 * root-level parameter elements into the dictionary exposed as Params. StambiaConnection reads a
 * connection node's name and JDBC settings, and StambiaParam reads one name/value pair.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using CalreVik.Connectivity.Stambia.Elements.ProcessSubElements;

namespace CalreVik.Connectivity.Stambia.Elements
{
    public class ProcFile : StambiaFile
    {
        public ProcFile(string pathFile) : base(pathFile)
        {
        }

        public void LoadParam()
        {
            // Cleared first so repeated calls rebuild rather than merge; the relative XPath
            // matches only direct children of the root.
            DicOfParam.Clear();

            XmlNodeList paramNodes = XmlDoc.DocumentElement.SelectNodes("parameter");
            StambiaParam param;
            foreach (XmlNode n in paramNodes)
            {
                param = new StambiaParam(n);
                // Dictionary.Add throws if a parameter name appears twice.
                DicOfParam.Add(param.VName, param.Value);
            }
        }
    }


    public class StambiaConnection
    {
        public StambiaConnection(XmlNode node)
        {
            // A null node leaves every property null.
            if (node == null)
                return;

            Name = node.Attributes["name"].InnerText;

            // Every child needs a "name" attribute; names other than the three JDBC keys are
            // ignored, and a repeated key keeps its last value.
            foreach (XmlNode n in node.ChildNodes)
                switch (n.Attributes["name"].InnerText)
                {
                    case "JDBC.URL":
                        URL = n.Attributes["value"].InnerText;
                        break;
                    case "JDBC.DRIVER":
                        Driver = n.Attributes["value"].InnerText;
                        break;
                    case "JDBC.USER":
                        User = n.Attributes["value"].InnerText;
                        break;
                }
        }

        public string Name { get; set; }

        public string Driver { get; set; }

        public string URL { get; set; }

        public string User { get; set; }
    }


    public class StambiaFile : StambiaBase
    {
        public StambiaFile(string pathFile)
        {
            try
            {
                // Encoded spaces become real spaces before the existence check.
                _projectPath = pathFile.Replace("%20", " ");
                if (File.Exists(_projectPath))
                {
                    XmlDoc.Load(_projectPath);

                    _isFileExist = true;
                }
                else
                {
                    Logger.Warn("Le fichier " + _projectPath +
                                " n\'a pas pu être analysé car le fichier n\'est pas présent à l\'emplacement indiqué.");
                    _isFileExist = false;
                    return;
                }

                Logger.Debug("Le fichier " + _projectPath + " a été chargé.");
            }
            catch (Exception e)
            {
                _isFileExist = false;
                Logger.Warn("Le fichier " + _projectPath +
                            " n\'a pas pu être analysé : structure de fichier incorrecte.");
            }
        }

        protected string _projectPath;
        /// <summary>
        /// Builds a new FileInfo on each read and yields the file name with its extension.
        /// </summary>
        public string GetNameFileInfo => new FileInfo(_projectPath).Name;
        private Dictionary<string, ActionCode> _dicOfProcess = new Dictionary<string, ActionCode>();
        private Dictionary<string, StambiaConnection> _dicOfConnect = new Dictionary<string, StambiaConnection>();
        private string _strNameTrt = "";
        /// <summary>
        /// Starts true and is set false when the file is missing or fails to load.
        /// </summary>
        protected bool _isFileExist = true;

        public Dictionary<string, string> Params => DicOfParam;

        protected XmlDocument XmlDoc { get; set; } = new XmlDocument();

        public bool IsFileExist => _isFileExist;
    }


    public class StambiaParam
    {
        /// <summary>
        /// Keeps all three properties as empty strings, not null, when no node is given.
        /// </summary>
        private StambiaParam()
        {
            Name = "";

            VName = "";
            Value = "";
        }

        public StambiaParam(XmlNode node = null) : this()
        {
            if (node != null)
            {
                Name = node.Attributes["name"].InnerText;

                // Name and VName both come from the "name" attribute; VName is the key LoadParam
                // stores under.
                VName = node.Attributes["name"].InnerText;
                Value = node.Attributes["value"].InnerText;
            }
        }

        public string Name { get; set; }

        public string VName { get; set; }

        public string Value { get; set; }
    }
}

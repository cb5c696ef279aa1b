using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

namespace CalreVik.Connectivity.Talend
{
    /// <summary>
    /// Resolves "context.X" placeholders in job values, first from project property files shared by
    /// all instances, then from this job's own context entries.
    /// </summary>
    public class ContextManager
    {
        private List<ParameterElement> _parameters;
        /// <summary>
        /// Static, so every ContextManager sees the same file parameters and repeated
        /// LoadGlobalContext calls add to them rather than replacing them.
        /// </summary>
        private static List<ParameterElement> _fileParameters;
        private ILogger _logger;

        public ContextManager(ILogger logger)
        {
            // Les paramètres (context) d'un job
            _parameters = new List<ParameterElement>();
            _logger = logger;
        }

        /// <summary>
        /// Charge le contexte global d'un projet (paramètres issus de fichiers)
        /// </summary>
        public static void LoadGlobalContext(string propertiesPath)
        {
            // On initialise les paramètres globaux du projet
            if (_fileParameters == null)
            {
                _fileParameters = new List<ParameterElement>();
            }

            // With no path, the list still exists but stays as it was, empty on the first call.
            if (string.IsNullOrEmpty(propertiesPath))
            {
                return;
            }

            // Lecture des fichiers de paramètres
            var properties = Directory.EnumerateFiles(propertiesPath, "*.properties", SearchOption.AllDirectories);

            foreach (var propFile in properties)
            {
                // On lit la paire "clé"="valeur"
                var allLines = File.ReadAllLines(propFile);

                foreach (var line in allLines)
                {
                    var keyvalue = line.Split(new[] { '=' }, 2);

                    // Lines with no '=' are skipped; any further '=' stays part of the value.
                    if (keyvalue.Length == 2)
                    {
                        var param = new ParameterElement
                        {
                            Name = keyvalue[0],
                            Value = keyvalue[1],
                            Technology = "Talend"
                        };

                        // On ajoute le paramètre.
                        _fileParameters.Add(param);
                    }
                }
            }
        }

        public void LoadContext(XmlNodeList contextNodeList)
        {
            foreach (XmlNode contextNode in contextNodeList)
            {
                ParameterElement param = new ParameterElement
                {
                    Name = contextNode.Attributes["name"].Value,
                    Value = contextNode.Attributes["value"].Value,
                    Technology = "Talend"
                };

                _parameters.Add(param);
            }
        }

        public string ReplaceContextValue(string value)
        {
            try
            {
                if (string.IsNullOrEmpty(value))
                {
                    return value; ;
                }

                // Ce n'est même pas un paramètre
                if (!value.Contains("context."))
                {
                    value = value.Replace("+\"", "").Replace("+ \"", "").Replace("\"+", "").Replace("\" +", "").Trim().Trim('"');
                    return value;
                }

                // Check if the value contains a context that is declain in a file
                if (_fileParameters != null)
                {
                    // File parameters are applied before job ones, so a name in both files and
                    // context resolves to the file value.
                    foreach (var param in _fileParameters.Where(p => value.Contains("context." + p.Name)).OrderByDescending(p => p.Name.Length).ToList())
                    {
                        // Also removes a '+' on either side of the placeholder. The name is not
                        // escaped, so '.' in it matches any character.
                        value = Regex.Replace(value, @"(\+\s*)?" + "context." + param.Name + @"(\s*\+)?", param.Value);
                    }
                }

                // Plain text match: longer names are replaced first, so with parameters "a" and "ab",
                // "context.ab" resolves to ab's value.
                foreach (var param in _parameters.Where(p => value.Contains("context." + p.Name)).OrderByDescending(p => p.Name.Length).ToList())
                {
                    value = value.Replace("context." + param.Name, param.Value);
                }

                // Strips concatenation quotes, e.g. "\"/data/\"+context.dir" with dir=in becomes
                // "/data/in".
                value = value.Replace("+\"", "").Replace("+ \"", "").Replace("\"+", "").Replace("\" +", "").Trim().Trim('"');
                return value;
            }
            catch (Exception e)
            {
                // On error the value is returned as far as it was resolved.
                _logger.Debug(e.Message + " " + e.StackTrace);
                return value;
            }
        }
    }
}

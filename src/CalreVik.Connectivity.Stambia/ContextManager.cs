/*
 * Resolves "context." references in expression strings against named parameter values. A static
 * list is shared by every instance and filled by LoadGlobalContext from name=value lines in CSV
 * files. Each instance also fills its own list from XML nodes through LoadContext.
 * ReplaceContextValue substitutes file values first, then instance values, then strips
 * string-concatenation quotes and plus signs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using NLog;

namespace CalreVik.Connectivity.Stambia
{
    public class ContextManager
    {
        /// <summary>
        /// Static, so values loaded once apply to all managers; it stays null until
        /// LoadGlobalContext first runs, which ReplaceContextValue checks.
        /// </summary>
        private static List<ParameterElement> _fileParameters;

        private readonly List<ParameterElement> _parameters;
        private ILogger _logger;

        public ContextManager(ILogger logger)
        {
            _parameters = new List<ParameterElement>();
            _logger = logger;
        }

        /// <summary>
        /// Each call appends, so loading the same folder twice leaves duplicate entries; a null or
        /// empty path still creates the list.
        /// </summary>
        public static void LoadGlobalContext(string propertiesPath)
        {
            if (_fileParameters == null)
                _fileParameters = new List<ParameterElement>();
            if (string.IsNullOrEmpty(propertiesPath))
                return;
            foreach (var file in Directory.EnumerateFiles(propertiesPath, "*.csv", SearchOption.AllDirectories))
                foreach (var line in File.ReadAllLines(file))
                {
                    var elements = line.Split(new[] { '=' }, 2);
                    // Lines with no '=' are skipped; any further '=' stays part of the value.
                    if (elements.Length != 2) continue;

                    var parameter = new ParameterElement
                    {
                        Name = elements[0], 
                        Value = elements[1],
                        Technology = "Stambia"
                    };
                    _fileParameters.Add(parameter);
                }
        }
        
        public void LoadContext(XmlNodeList contextNodeList)
        {
            // Each node needs "name" and "value" attributes, otherwise the indexer gives null and
            // the dereference throws.
            foreach (XmlNode context in contextNodeList)
            {
                var parameter = new ParameterElement
                {
                    Name = context.Attributes["name"].Value, 
                    Value = context.Attributes["value"].Value,
                    Technology = "Stambia"
                };
                _parameters.Add(parameter);
            }
        }

        public string ReplaceContextValue(string value)
        {
            try
            {
                if (string.IsNullOrEmpty(value))
                    return value;

                if (!value.Contains("context."))
                {
                    value = value.Replace("+\"", "").Replace("+ \"", "").Replace("\"+", "").Replace("\" +", "").Trim()
                        .Trim('\"');
                    return value;
                }

                if (_fileParameters != null)
                    foreach (var parameter in _fileParameters.Where(p => value.Contains("context." + p.Name)).OrderByDescending(p => p.Name.Length))
                        value = value.Replace("context." + parameter.Name, parameter.Value);
                foreach (var parameter in _parameters.Where(p => value.Contains("context." + p.Name)).OrderByDescending(p => p.Name.Length))
                    value = value.Replace("context." + parameter.Name, parameter.Value);

                // With dir=in, the text "/data/"+context.dir becomes "/data/"+in; dropping the "+
                // pair leaves "/data/in, and the quote trim yields /data/in.
                value = value.Replace("+\"", "").Replace("+ \"", "").Replace("\"+", "").Replace("\" +", "").Trim()
                    .Trim('\"');

                return value;
            }
            catch (Exception e)
            {
                // The value is returned as far as it got, possibly with only some references
                // replaced.
                _logger.Debug(e.Message + " " + e.StackTrace);
                return value;
            }
        }
    }
}

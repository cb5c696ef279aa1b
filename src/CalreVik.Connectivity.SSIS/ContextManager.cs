/*
 * Resolves Talend-style "context.<name>" references in strings against two parameter sets. The
 * first is a static list read from *.properties files by LoadGlobalContext and shared by every
 * instance. The second is a per-instance list filled from XML context nodes by LoadContext.
 * ReplaceContextValue substitutes file parameters first, then instance parameters, and then strips
 * string-concatenation quote fragments. Both loads should therefore run before values are
 * resolved, or references stay unreplaced.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using NLog;

namespace CalreVik.Connectivity.SSIS
{
    public class ContextManager
    {
        private List<ParameterElement> _parameters;
        /// <summary>
        /// Static, so one LoadGlobalContext call serves all instances; it stays null until that
        /// method first runs.
        /// </summary>
        private static List<ParameterElement> _fileParameters;
        private ILogger _logger;

        public ContextManager(ILogger logger)
        {
            _parameters = new List<ParameterElement>();
            _logger = logger;
        }

        public static void LoadGlobalContext(string propertiesPath)
        {
            // Created once and never cleared, so repeated calls append and duplicate names
            // accumulate.
            if (_fileParameters == null)
            {
                _fileParameters = new List<ParameterElement>();
            }

            // The list is created before this check, so even a call with an empty path leaves it
            // non-null.
            if (string.IsNullOrEmpty(propertiesPath)) return;
            foreach (var file in Directory.EnumerateFiles(propertiesPath, "*.properties", SearchOption.AllDirectories))
            {
                foreach (var fileRow in File.ReadAllLines(file))
                {
                    var keyValue = fileRow.Split(new[] { '=' }, 2);
                    // A line with no '=' yields a length other than 2 and is skipped; any further
                    // '=' stays part of the value.
                    if (keyValue.Length == 2)
                    {
                        var p = new ParameterElement
                        {
                            Name = keyValue[0],
                            Value = keyValue[1],
                            Technology = "Talend"
                        };


                        _fileParameters.Add(p);
                    }
                }
            }
        }

        /// <summary>
        /// Each node needs "name" and "value" attributes; if one is missing, the indexer returns
        /// null and the .Value access throws.
        /// </summary>
        public void LoadContext(XmlNodeList contextNodeList)
        {
            foreach (XmlNode contextNode in contextNodeList)
            {
                var p = new ParameterElement
                {
                    Name = contextNode.Attributes["name"].Value,
                    Value = contextNode.Attributes["value"].Value,
                    Technology = "Talend"
                };

                _parameters.Add(p);
            }
        }

        public string ReplaceContextValue(string value)
        {
            try
            {
                if (string.IsNullOrEmpty(value))
                {
                    return value;
                }

                if (!value.Contains("context."))
                {
                    value = value.Replace("+\"", "").Replace("+ \"", "").Replace("\"+", "").Replace("\" +", "").Trim().Trim('"');
                    return value;
                }

                if (_fileParameters != null)
                {
                    // Longest names come first so that a shorter name that prefixes a longer one
                    // cannot consume part of it; the regex also removes a '+' on either side,
                    // joining the value directly to its neighbours.
                    var referencedFileParameters = _fileParameters.Where(p => value.Contains("context." + p.Name))
                        .OrderByDescending(p => p.Name.Length).ToList();
                    foreach (var parameter in referencedFileParameters)
                    {
                        value = Regex.Replace(value, @"(\+\s*)?context." + parameter.Name + @"(\s*\+)?",
                            parameter.Value);
                    }
                }

                var referencedParameters = _parameters.Where(p => value.Contains("context." + p.Name))
                    .OrderByDescending(p => p.Name.Length).ToList();
                foreach (var parameter in referencedParameters)
                {
                    // Plain replacement, longest names first, so a name that is a prefix of a longer
                    // one, e.g. "db" and "dbHost", does not rewrite part of "context.dbHost".
                    value = value.Replace("context." + parameter.Name, parameter.Value);
                }

                // Example: with instance parameter host=srv, "\"jdbc:\"+context.host" becomes
                // "\"jdbc:\"+srv", the "\"+" pair is removed giving "\"jdbc:srv", and trimming the
                // outer quote leaves "jdbc:srv".
                value = value.Replace("+\"", "").Replace("+ \"", "").Replace("\"+", "").Replace("\" +", "").Trim().Trim('"');
                return value;
            }
            catch (Exception exception)
            {
                // Failures are only logged at debug level; the caller gets the value as far as it
                // was rewritten before the exception.
                _logger.Debug(exception.Message + " " + exception.StackTrace);
                return value;
            }
        }
    }
}

/*
 * Builds a list of SSIS parameter names and values and substitutes them into text.
 * LoadGlobalContext fills a static list of project parameters from .params XML files, and every
 * ContextManager instance reads that list. LoadContext fills a per-instance list from one
 * package's name and variables, and replaces whatever the previous load put there.
 * ReplaceContextValue reads both lists, so project parameters are only substituted when
 * LoadGlobalContext has run before it.
 */
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using Microsoft.SqlServer.Dts.Runtime;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using CalreVik.Connectivity.SSIS.Net48Application.Element;

namespace CalreVik.Connectivity.SSIS.Net48Application
{
    public class ContextManager
    {
        private List<ParameterElement> _parameters;
        /// <summary>
        /// Static, so parameters loaded once are seen by every instance; it stays null until
        /// LoadGlobalContext runs, which ReplaceContextValue checks for.
        /// </summary>
        private static List<ParameterElement> _fileParameters;
        private readonly ILogger _logger;

        public ContextManager(ILogger logger)
        {
            _parameters = new List<ParameterElement>();
            _logger = logger;
        }

        public static void LoadGlobalContext(string propertiesPath)
        {
            // Existing entries are kept, so each call appends: loading the same folder twice lists
            // each parameter twice.
            if (_fileParameters == null)
            {
                _fileParameters = new List<ParameterElement>();
            }

            if (string.IsNullOrEmpty(propertiesPath))
            {
                return;
            }

            // Subfolders are searched too, and each file is read with the system default encoding
            // and must deserialize as a Parameters document.
            foreach (var item in Directory.EnumerateFiles(propertiesPath, "*.params", SearchOption.AllDirectories))
            {
                var xmlSeri = new XmlSerializer(typeof(Parameters));

                Parameters parameterXml = null;

                using (var sr = new StreamReader(item, System.Text.Encoding.Default))
                {
                    parameterXml = (Parameters)xmlSeri.Deserialize(sr);
                }

                foreach (var it in parameterXml.Parameter)
                {
                    // A parameter named Server becomes Project::Server, and its value is the text
                    // of the first property named Value, or null when there is none.
                    var p = new ParameterElement
                    {
                        Name = "Project::" + it.Name,
                        Value = it.Properties.Property.FirstOrDefault(prop => prop.Name.Equals("Value"))?.Text,
                        Technology = "SSIS"
                    };
                    _fileParameters.Add(p);
                }
            }
        }

        public void LoadContext(Package package)
        {
            // Clearing first means only the most recently loaded package's names are substituted.
            _parameters.Clear();

            var p = new ParameterElement
            {
                Name = "System::PackageName",
                Value = package.Name,
                Technology = "SSIS"
            };
            // The package name is added by hand, ahead of the package's own variables.
            _parameters.Add(p);

            foreach (Variable variable in package.Variables)
            {
                // Names take the Namespace::Name form, for example User::Folder.
                p = new ParameterElement
                {
                    Name = variable.Namespace + "::" + variable.Name,
                    Value = variable.Value.ToString(),
                    Technology = "SSIS"
                };
                _parameters.Add(p);
            }
        }

        /// <summary>
        /// File parameters are applied before package variables, so a name in both takes the file
        /// value. Replacement is plain substring matching, longest names first, so "User::A" does not
        /// rewrite the start of "User::AB".
        /// </summary>
        public string ReplaceContextValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            try
            {
                if (_fileParameters != null)
                {
                    // ToList fixes the matching set from the text before this pass replaces
                    // anything, so a name introduced by a replacement is not handled here, though
                    // the package pass below scans again. A null Value removes the name, because
                    // Replace treats null as empty.
                    foreach (var parameter in _fileParameters.Where(p => value.Contains(p.Name)).OrderByDescending(p => p.Name.Length).ToList())
                    {
                        value = value.Replace(parameter.Name, parameter.Value);
                    }
                }

                foreach (var parameter in _parameters.Where(p => value.Contains(p.Name)).OrderByDescending(p => p.Name.Length).ToList())
                {
                    value = value.Replace(parameter.Name, parameter.Value);
                }

                return value;
            }
            catch (Exception ex)
            {
                // Returns the text as replaced up to the failing parameter, not the original
                // input.
                _logger.Debug(ex.Message + " " + ex.StackTrace);
                return value;
            }
        }
    }
}

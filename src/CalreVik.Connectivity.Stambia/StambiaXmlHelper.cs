/*
 * Static string helpers for Stambia metadata. They extract the uid, name, fileId and type parts of
 * reference strings, pick a node's configuration from the configured names, read attribute values
 * by DefType, and pull column-like tokens out of SQL expressions. The extractors log any failure
 * at Info level and return an empty string instead of throwing.
 */
using CalreVik.Connectivity.Stambia.Elements;
using CalreVik.Connectivity.Stambia.Elements.SchemaSubElements;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Attribute = CalreVik.Connectivity.Stambia.Elements.SchemaSubElements.Attribute;

namespace CalreVik.Connectivity.Stambia
{
    internal static class StambiaXmlHelper
    {
        /// <summary>
        /// The connector replaces this logger at the start of EtlTraverse.
        /// </summary>
        public static ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Each capture runs up to the next '?' or '$'; "x?fileId=abc?y" gives fileId "abc". A null
        /// input makes Match throw, which is caught and gives an empty result.
        /// </summary>
        private static Regex _regexGetName = new Regex(@"\$name=(?<namefile>[^\?\$]*)");
        private static Regex _regexGetFileId = new Regex(@"fileId=(?<idfile>[^\?\$]*)");
        private static Regex _regexGetType = new Regex(@"\$type=(?<typefile>[^\?\$]*)");
        private static Regex _regexGetColumn = new Regex(@"\w+\.\w+", RegexOptions.Compiled);
        private static Regex _regexGetColumnWithQuote = new Regex(@"(\w)+[.]{1}([""])?(\w)+\b", RegexOptions.Compiled);

        /// <summary>
        /// Get the uid that we assigned to the traitement  when he was save in Stambia
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetUid(string value)
        {
            var result = string.Empty;
            try
            {
                // Takes the text between the first '#' and the following '?': "x#123?y" gives
                // "123". Without a '#', the index is out of range, which is caught, and an empty
                // string is returned.
                result = value.Split('#')[1].Split('?')[0];
            }
            catch (Exception)
            {
                Logger.Info("GetUid " + value);
            }
            return result;
        }

        public static string GetNameFile(string context)
        {
            var result = string.Empty;
            try
            {
                var match = _regexGetName.Match(context);
                if (match.Success)
                {
                    result = match.Groups["namefile"].Value;
                }
            }
            catch (Exception)
            {
                Logger.Info("getNameFile " + context);
            }
            return result;
        }

        public static string GetIdFile(string pathFileRelative)
        {
            var result = string.Empty;
            try
            {
                var match = _regexGetFileId.Match(pathFileRelative);
                if (match.Success)
                {
                    result = match.Groups["idfile"].Value;
                }
            }
            catch (Exception)
            {
                Logger.Info("GetIdFile " + pathFileRelative);
            }
            return result;
        }

        public static string GetTypeFile(string context)
        {
            var result = string.Empty;
            try
            {
                var match = _regexGetType.Match(context);
                if (match.Success)
                {
                    result = match.Groups["typefile"].Value;
                }
            }
            catch (Exception)
            {
                Logger.Info("getTypeFile " + context);
            }
            return result;
        }

        /// <summary>
        /// Each Schema or Server can have multiple configurations, here we chose one
        /// </summary>
        /// <param name="node"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        public static Configuration GetConfiguration(Node node, List<string> config)
        {
            Configuration configuration = null;
            if (node.Configurations.Any())
            {
                // Names are tried in order, and the first non-empty name that matches a
                // configuration wins and ends the loop. An empty entry picks the first
                // configuration but the loop goes on, so a later matching name still overrides it.
                // With no match and no empty entry, or no configurations at all, the result is
                // null.
                foreach (var child in config)
                {
                    if (!string.IsNullOrEmpty(child))
                    {
                        var match = node.Configurations.FirstOrDefault(c => c.Name == child);
                        if (match != null)
                        {
                            configuration = match;
                            break;
                        }
                    }
                    else
                    {
                        configuration = node.Configurations[0];
                    }
                }
            }

            return configuration;
        }

        /// <summary>
        /// In server attributes we find url, user, password and driver
        /// </summary>
        /// <param name="attributes"></param>
        /// <param name="defType"></param>
        /// <returns></returns>
        public static string GetAttributeValue(List<Attribute> attributes, string defType)
        {
            // Returns null when no attribute has that DefType.
            return attributes.FirstOrDefault(a => a.DefType == defType)?.Value;
        }

        #region SqlParser
        public static List<string> ExtractColumnsFromExpression(string expr)
        {
            var result = new List<string>();
            // Collects word.word tokens; "a.b + c.d" gives "a.b" and "c.d".
            foreach (Match m in _regexGetColumn.Matches(expr))
            {
                result.Add(m.Value);
            }
            // The second pattern runs only when the first finds nothing and allows one double
            // quote after the dot. For t."col" the first pattern fails because a quote is not a
            // word character, and the second yields t."col.
            if (result.Count == 0)
            {
                foreach (Match m in _regexGetColumnWithQuote.Matches(expr))
                {
                    result.Add(m.Value);
                }
            }
            return result;
        }
        #endregion SqlParser
    }
}

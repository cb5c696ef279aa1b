/*
 * Reads the theme Less file under the web root, rewrites the values of four color variables from a
 * ThemeViewModel, and writes the file back in UTF-8. It can also read the current values of named
 * variables. Both paths resolve the file through GetFilePath, prefix names with @ in
 * GetLessVariableName, and find values with regular expressions that end at the first semicolon.
 */
using CalreVik.Framework.FileSystem;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.MVC.ThemeManagement.Constants;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace CalreVik.Front.BLL.MVC.ThemeManagement.Services
{
    public class LessFileUpdateService : ILessFileUpdateService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly IFileManager _fileManager;
        private readonly IWebsiteHostingHelper _websiteHostingHelper;
        private readonly string _filePath = UIThemeConsts.LessThemeFullPath;

        public LessFileUpdateService(IFileManager fileManager, IWebsiteHostingHelper websiteHostingHelper)
        {
            _fileManager = fileManager ?? throw new ArgumentNullException(nameof(fileManager));
            _websiteHostingHelper = websiteHostingHelper ?? throw new ArgumentNullException(nameof(websiteHostingHelper));
        }
         
        /// <summary>
        /// Runs read, replace and write in that order. Any exception, including a missing file, is
        /// logged and swallowed, so callers get no sign of failure.
        /// </summary>
        public void ProcessUpdating(ThemeViewModel theme)
        {
            try
            {
                var filePath = GetFilePath();
                Logger.Debug("start updating less css file, fullPath : " + filePath);

                var fileContent = GetFileContent(filePath);
                var replacedContent = ReplaceAllVariablesValues(fileContent, theme);

                UpdateFileContent(filePath, replacedContent);
                Logger.Debug("updating successfully completed, fullPath : " + filePath);
            } 
            catch (Exception ex)
            {
                Logger.Error(ex, "error during less file updating");
            }
        }

        public IDictionary<string, string> GetVariablesValue(IEnumerable<string> variablesNames)
        {
            var filePath = GetFilePath();
            var fileContent = GetFileContent(filePath); 
            IDictionary<string, string> result = new Dictionary<string, string>();

            foreach (var variableName in variablesNames)
            {
                var lessVariableName = GetLessVariableName(variableName);
                // The backslash escapes @ for the regex. The colon right after the name keeps
                // "main-color" from matching "@main-color-transparent:".
                var pattern = @"(?<=\" + lessVariableName + @":)(.*?)(?=\;)";
                var match = Regex.Match(fileContent, pattern);
                result.Add(variableName, match.Value?.Trim());
            }

            return result;
        }

        public string GetFilePath()
        {
            return Path.Combine(_websiteHostingHelper.GetWebRootPath(), _filePath);
        }

        private string GetFileContent(string fullPath)
        {
            return _fileManager.ReadContent(fullPath);
        }

        private void UpdateFileContent(string fullPath, string newContent)
        {
            File.WriteAllText(fullPath, newContent, Encoding.UTF8);
        }

        private string ReplaceAllVariablesValues(string content, ThemeViewModel theme)
        {
            var result = content;
            // Each call works on the previous result, so all four replacements end up in the
            // single text that gets written.
            result = ReplaceVariableValue(result, theme.MainColor.VariableName, theme.MainColor.Value);
            result = ReplaceVariableValue(result, theme.MainColorTransparent.VariableName, theme.MainColorTransparent.Value);
            result = ReplaceVariableValue(result, theme.SecondaryColor.VariableName, theme.SecondaryColor.Value);
            result = ReplaceVariableValue(result, theme.FontColor.VariableName, theme.FontColor.Value);
            return result;
        }

        private string ReplaceVariableValue(string content, string variableName, string variableValue)
        {
            var lessVariableName = GetLessVariableName(variableName);
            // The lazy capture stops at the first semicolon, and Regex.Replace rewrites every
            // occurrence. For example "@font-color: #000;" with value "#fff" becomes
            // "@font-color:#fff;", which drops the space after the colon.
            var patternToMatch = lessVariableName + ":" + @"(.+?)" + ";";
            var variableValuePatternNew = lessVariableName + ":" + variableValue + ";";

            // A missing variable only produces a warning; Replace then returns the content
            // unchanged.
            if (!Regex.IsMatch(content, patternToMatch))
            {
                Logger.Warn("the Less Variable " + variableName + " doesn't exist in the specified file");
            }
            return Regex.Replace(content, patternToMatch, variableValuePatternNew);
        }

        private string GetLessVariableName(string variableName)
        {
            return "@" + variableName;
        }
    }
}

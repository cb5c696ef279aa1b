/*
 * Reads and rewrites colour variables in the custom Less theme file under the web root.
 * ProcessUpdating loads the whole file, replaces the values of the main colour, transparent main
 * colour and font colour variables by regex, and writes the text back as UTF-8; any failure is
 * logged, not thrown. GetVariablesValue reads values back out of the same file. Both get the path
 * from GetFilePath, so the web root must be available before either is called.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using CalreVik.Front.BLL.MVC.ThemeManagement.Constants;
using CalreVik.Framework.FileSystem;
using NLog;
using CalreVik.Front.BLL.MVC.Models;

namespace CalreVik.Front.BLL.MVC.ThemeManagement.Services
{
    public class LessFileUpdateService : ILessFileUpdateService
    {
        #region Fields

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IFileManager _fileManager;

        private readonly IWebsiteHostingHelper _websiteHostingHelper;

        /// <summary>
        /// Combined with the web root in GetFilePath on every call. If this path is rooted,
        /// Path.Combine returns it alone.
        /// </summary>
        private readonly string _filePath = UIThemeConsts.LessThemeFullPath;

        #endregion

        #region Ctor

        public LessFileUpdateService(IFileManager fileManager, IWebsiteHostingHelper websiteHostingHelper)
        {
            _fileManager = fileManager ?? throw new ArgumentNullException(nameof(fileManager));
            _websiteHostingHelper = websiteHostingHelper ?? throw new ArgumentNullException(nameof(websiteHostingHelper));
        }

        #endregion

        #region Methods

        public void ProcessUpdating(ThemeViewModel theme)
        {
            // Exceptions are caught and logged here, so a caller at startup carries on even if the
            // file cannot be read or written.
            try
            {
                var fullPath = GetFilePath();

                Logger.Debug("start updating less css file, fullPath : " + fullPath);

                // Get the content of the file
                string content = GetFileContent(fullPath);

                // Find all the variables and the corresponding values in the file and replace them
                string newContent = ReplaceAllVariablesValues(content, theme);

                // Save the file with the new content
                UpdateFileContent(fullPath, newContent);

                Logger.Debug("updating successfully completed, fullPath : " + fullPath);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "error during less file updating");
            }
        }

        public IDictionary<string, string> GetVariablesValue(IEnumerable<string> variablesNames)
        {
            var fullPath = GetFilePath();
            string content = GetFileContent(fullPath);

            IDictionary <string, string> variableValues = new Dictionary<string, string>();

            // A name given twice makes Dictionary.Add throw, and each name is searched in the
            // whole file independently.
            foreach (var variableName in variablesNames)
            {
                var lessName = GetLessVariableName(variableName);

                // Read the variable value
                string regex = "(?<=\\" + lessName + ":)(.*?)(?=\\;)";
                var match = Regex.Match(content, regex);
                variableValues.Add(variableName, match.Value?.Trim());
            }

            return variableValues;
        }

        public string GetFilePath()
        {
            return Path.Combine(_websiteHostingHelper.GetWebRootPath(), _filePath);
        }

        #endregion

        #region Private methods

        private string GetFileContent(string fullPath)
        {
            return _fileManager.ReadContent(fullPath, null);
        }

        private void UpdateFileContent(string fullPath, string newContent)
        {
            // Replaces the entire file contents in one write, encoded as UTF-8.
            File.WriteAllText(fullPath, newContent, Encoding.UTF8);
        }

        /// <summary>
        /// The three replacements run one after another, each working on the text the previous one
        /// produced.
        /// </summary>
        private string ReplaceAllVariablesValues(string content, ThemeViewModel theme)
        {
            var result = content;

            // Update the main color
            result = ReplaceVariableValue(result, theme.MainColor.VariableName, theme.MainColor.Value);

            // Update the main color transparent
            result = ReplaceVariableValue(result, theme.MainColorTransparent.VariableName, theme.MainColorTransparent.Value);

            // Update the font color
            result = ReplaceVariableValue(result, theme.FontColor.VariableName, theme.FontColor.Value);

            return result;
        }

        private string ReplaceVariableValue(string content, string variableName, string variableValue)
        {
            var lessName = GetLessVariableName(variableName);

            // Regex to get variable value
            string variableValueRegex = lessName + @":(.+?);";

            // For example, main-color with value #ff0000 becomes @main-color:#ff0000;.
            string transfoRegex = lessName + ":" + variableValue + ";";
            
            // Test variable name existence
            if (!Regex.IsMatch(content, variableValueRegex))
            {
                Logger.Warn("the Less Variable " + variableName + " doesn't exist in the specified file");
            }

            return Regex.Replace(content, variableValueRegex, transfoRegex);
        }

        private string GetLessVariableName(string variableName)
        {
            return "@" + variableName;
        }

        #endregion

    }
}

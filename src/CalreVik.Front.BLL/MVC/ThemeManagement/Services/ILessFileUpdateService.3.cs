using CalreVik.Front.BLL.MVC.Models;
using System.Collections.Generic;

namespace CalreVik.Front.BLL.MVC.ThemeManagement.Services
{
    /// <summary>
    /// Reads and writes less variables by name in the custom theme file; names are given without
    /// the leading "@".
    /// </summary>
    public interface ILessFileUpdateService
    {
        /// <summary>
        /// Update the custom less theme file with the new theme params
        /// </summary>
        /// <param name="theme">The new theme to process</param>
        void ProcessUpdating(ThemeViewModel theme);

        /// <summary>
        /// Read the given variables values from the custom less theme file
        /// </summary>
        /// <param name="variablesNames">Given variables names</param>
        /// <returns>The variables values</returns>
        IDictionary<string, string> GetVariablesValue(IEnumerable<string> variablesNames);

        /// <summary>
        /// Get the custom theme file path
        /// </summary>
        /// <returns>The custom theme file path</returns>
        string GetFilePath();
    }
}

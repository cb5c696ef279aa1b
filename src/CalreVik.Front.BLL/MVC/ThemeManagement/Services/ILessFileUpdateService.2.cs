using CalreVik.Front.BLL.MVC.Models;
using System.Collections.Generic;

namespace CalreVik.Front.BLL.MVC.ThemeManagement.Services
{
    /// <summary>
    /// Main service for theme modification
    /// </summary>
    public interface ILessFileUpdateService
    {
        /// <summary>
        /// Get variables and actual value
        /// </summary>
        /// <param name="variablesNames">List of variables names</param>
        /// <returns>Variables name with value</returns>
        IDictionary<string, string> GetVariablesValue(IEnumerable<string> variablesNames);

        /// <summary>
        /// Save variables modification
        /// </summary>
        /// <param name="theme">new theme values</param>
        void ProcessUpdating(ThemeViewModel theme);

        /// <summary>
        /// Get file path
        /// </summary>
        /// <returns>file path</returns>
        string GetFilePath();
    }
}

/*
 * Contract reading named variable values, applying a theme update and exposing the file path.
 */
using CalreVik.Front.BLL.MVC.Models;

namespace CalreVik.Front.BLL.MVC.ThemeManagement.Services;

public interface ILessFileUpdateService
{
    IDictionary<string, string> GetVariablesValue(IEnumerable<string> variablesNames);
    void ProcessUpdating(ThemeViewModel theme);
    string GetFilePath();
}

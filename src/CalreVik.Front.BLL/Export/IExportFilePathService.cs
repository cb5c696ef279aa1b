using CalreVik.Framework.Export;

namespace CalreVik.Front.BLL.Export;

/// <summary>
/// Export file paths take the user id both when generated and when resolved from a bare file name.
/// IsValidPath is a separate check on any path.
/// </summary>
public interface IExportFilePathService
{
    /// <summary>
    /// Based on the inputs, generates and return the file path
    /// </summary>
    /// <param name="exportContextKey"></param>
    /// <param name="userId"></param>
    /// <param name="languageIsoName"></param>
    /// <param name="exportType"></param>
    /// <returns></returns>
    string GetFilePath(string exportContextKey, long userId, string languageIsoName, ExportTypeEnum exportType);
    
    /// <summary>
    /// Return the file path of the file which the name is given in parameter
    /// </summary>
    /// <param name="filename"></param>
    /// <param name="userId"></param>
    /// <returns></returns>
    string GetFilePathFromFilename(string filename, long userId);

    /// <summary>
    /// Check if the path is valid
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    bool IsValidPath(string path);
}

namespace CalreVik.Front.BLL.Resource;

/// <summary>
/// Turns a resource path into the form a browser requests. withPath is off unless asked for.
/// </summary>
public interface IResourceManagementService
{
    /// <summary>
    /// Returns the path of ressource as for browser
    /// </summary>
    /// <param name="path"></param>
    /// <param name="withPath"></param>
    /// <returns></returns>
    string GetResourcePathComplementForBrowser(string path, bool withPath = false);
}

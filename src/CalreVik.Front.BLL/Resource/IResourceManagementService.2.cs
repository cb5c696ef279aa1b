namespace CalreVik.Front.BLL.Resource
{
    /// <summary>
    /// Manage Resources
    /// </summary>
    public interface IResourceManagementService
    {
        /// <summary>
        /// Get resource path for current browser (e.g www for edge)
        /// </summary>
        string GetResourcePathComplementForBrowser(string path, bool withPath = false);
    }
}

namespace CalreVik.Front.BLL.MVC
{
    /// <summary>
    ///     Website's server informations
    /// </summary>
    public interface IWebsiteHostingHelper
    {
        /// <summary>
        ///     Get Web root path
        /// </summary>
        /// <returns>Web root path</returns>
        string GetWebRootPath();
    }
}

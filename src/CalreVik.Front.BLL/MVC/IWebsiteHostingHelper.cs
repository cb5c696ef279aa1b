/*
 * Contract exposing the web root path as a string.
 */
namespace CalreVik.Front.BLL.MVC;

public interface IWebsiteHostingHelper
{
    string GetWebRootPath();
}

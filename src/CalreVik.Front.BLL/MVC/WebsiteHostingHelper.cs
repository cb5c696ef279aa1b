/*
 * Resolves the web root as an absolute path, anchoring a relative WebRootPath on the content root.
 */
using Microsoft.AspNetCore.Hosting;
using System.IO;

namespace CalreVik.Front.BLL.MVC
{
    public class WebsiteHostingHelper : IWebsiteHostingHelper
    {
        private readonly IWebHostEnvironment _hostingEnvironment;

        public WebsiteHostingHelper(IWebHostEnvironment hostingEnvironment)
        {
            _hostingEnvironment = hostingEnvironment;
        }

        public string GetWebRootPath()
        {
            var wwwRootPath = _hostingEnvironment.WebRootPath;
            if (!Path.IsPathRooted(wwwRootPath))
            {
                var root = _hostingEnvironment.ContentRootPath;
                // Slashes are trimmed before combining, so for example "wwwroot/" under content
                // root C:\app becomes C:\app\wwwroot.
                wwwRootPath = Path.Combine(root, wwwRootPath.Trim('\\', '/'));
            }
            return wwwRootPath;
        }
    }
}

/*
 * Exposes the hosting environment's web root folder so services such as the Less theme updater can
 * build file paths under it.
 */
using Microsoft.AspNetCore.Hosting;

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
            return _hostingEnvironment.WebRootPath;
        }
    }
}

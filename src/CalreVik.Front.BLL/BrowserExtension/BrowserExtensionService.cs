/*
 * Turns a web-root-relative picture path into a data URI, so the picture can be embedded directly
 * as an img source.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.StaticFiles;

namespace CalreVik.Front.BLL.BrowserExtension
{
    /// <summary>
    /// Reads a picture of the web root and hands it to the browser extension as an img source.
    /// </summary>
    public class BrowserExtensionService : IBrowserExtensionService
    {
        private readonly IWebHostEnvironment _webHostEnvironment;

        public BrowserExtensionService(IWebHostEnvironment webHostEnvironment)
        {
            _webHostEnvironment = webHostEnvironment;
        }

        public string GetBase64ForImage(string picturePath)
        {
            if (string.IsNullOrEmpty(picturePath))
                return null;

            // E.g. ~/img/logo.svg?v=3 loses its query string and leading ~/ and becomes img and
            // logo.svg, joined with the system separator under the web root.
            var physicalPath = Path.Combine(_webHostEnvironment.WebRootPath, picturePath.Split('?')[0].TrimStart('/', '~').Replace('/', Path.DirectorySeparatorChar));
            if (!File.Exists(physicalPath))
                return null;

            // An extension the provider doesn't know falls back to image/png.
            if (!new FileExtensionContentTypeProvider().TryGetContentType(physicalPath, out var contentType))
                contentType = "image/png";
            return $"data:{contentType};base64,{Convert.ToBase64String(File.ReadAllBytes(physicalPath))}";
        }
    }
}

/*
 * Builds a query-string suffix from a web resource's last write time, so that a browser URL
 * changes when the file changes. The web-relative path is first mapped to a physical path under
 * the web root. The file's details then come from the file manager.
 */
using CalreVik.Front.BLL.MVC;
using CalreVik.Framework.FileSystem;
using System.IO;

namespace CalreVik.Front.BLL.Resource
{
    public class ResourceManagementService : IResourceManagementService
    {
        private readonly IWebsiteHostingHelper _websiteHostingHelper;
        private readonly IFileManager _fileManager;

        public ResourceManagementService(IWebsiteHostingHelper websiteHostingHelper, IFileManager fileManager)
        {
            _websiteHostingHelper = websiteHostingHelper;
            _fileManager = fileManager;
        }

        public string GetResourcePathComplementForBrowser(string path, bool withPath = false)
        {
            var physicalPath = GetPhysicalResourcePath(path);
            var file = _fileManager.GetFile(physicalPath, true);
            // The timestamp has minute precision, so two writes in the same minute give the same
            // suffix; without a write time the result is empty, or the bare path.
            if (file.LastWriteTime != null)
            {
                // withPath controls whether the original path is returned in front of the suffix.
                if (!withPath)
                {
                    return "?" + file.LastWriteTime?.ToString("yyyyMMddHHmm");
                }

                return path + "?" + file.LastWriteTime?.ToString("yyyyMMddHHmm");
            }

            if (!withPath)
            {
                return "";
            }

            return path;
        }

        private string GetPhysicalResourcePath(string path)
        {
            var webRoothPath = _websiteHostingHelper.GetWebRootPath();
            var partialPath = path;

            // Leading separators are trimmed from rooted paths because Path.Combine would
            // otherwise discard the web root and return the second part alone.
            if (Path.IsPathRooted(partialPath))
            {
                partialPath = partialPath.TrimStart(Path.DirectorySeparatorChar);
                partialPath = partialPath.TrimStart(Path.AltDirectorySeparatorChar);
            }

            return Path.Combine(webRoothPath, partialPath);
        }
    }
}

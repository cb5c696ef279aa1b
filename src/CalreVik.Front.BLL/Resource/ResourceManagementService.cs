/*
 * Builds cache-busting suffixes for static resources. It maps a web path to a file under the web
 * root and uses that file's last write time as a version stamp.
 */
using System;
using System.IO;
using CalreVik.Framework.FileSystem;
using CalreVik.Front.BLL.MVC;

namespace CalreVik.Front.BLL.Resource
{
    public class ResourceManagementService: IResourceManagementService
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

            var diskFile = _fileManager.GetFile(physicalPath, true);
            // With a write time, the suffix is "?" plus a 12-digit yyyyMMddHHmm stamp, with the
            // path in front when withPath is set; without a write time, it returns the bare path
            // or an empty string.
            if(diskFile.LastWriteTime != null)
            {
                if(!withPath)
                {
                    return "?" + diskFile.LastWriteTime?.ToString("yyyyMMddHHmm");
                }
                return path + "?" + diskFile.LastWriteTime?.ToString("yyyyMMddHHmm");
            }
            return withPath ? path : "";
        }

        /// <summary>
        /// Get physical resource path
        /// </summary>
        private string GetPhysicalResourcePath(string path)
        {
            var rootFolder = _websiteHostingHelper.GetWebRootPath();
            var newPath = path;

            // Leading separators are stripped because Path.Combine returns a rooted second
            // argument as it stands and would drop the web root.
            if(Path.IsPathRooted(newPath))
            {
                newPath = newPath.TrimStart(Path.DirectorySeparatorChar);
                newPath = newPath.TrimStart(Path.AltDirectorySeparatorChar);
            }
            return Path.Combine(rootFolder, newPath);
        }
    }
}

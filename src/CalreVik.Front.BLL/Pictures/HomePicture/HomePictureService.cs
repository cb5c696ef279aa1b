/*
 * Picks a home page picture from the home pictures folder under the web root. GetAll lists files
 * with an allowed extension and a size in range, as web paths. GetRandomPicture picks one of them
 * at random, or returns a default.jpeg path when none qualify.
 */
using CalreVik.Contracts.Constants.UI;
using CalreVik.Framework.FileSystem;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Front.BLL.MVC;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CalreVik.Front.BLL.Pictures.HomePicture
{
    public class HomePictureService : IHomePictureService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly IWebsiteHostingHelper _hostingEnvironment;
        private readonly IDirectoryManager _directoryManager;
        private static string HomePicturePath = UIPathsConsts.HomePicturesDefaultPath;
        /// <summary>
        /// One instance is shared by all calls. Next(0, n) yields an index from 0 to n-1.
        /// </summary>
        private static readonly Random Random = new Random();

        public HomePictureService(IWebsiteHostingHelper hostingEnvironment, IDirectoryManager directoryManager)
        {
            _hostingEnvironment = hostingEnvironment;
            _directoryManager = directoryManager;
        }

        public string GetRandomPicture()
        {
            string path;
            // The list is built once so that the count and the chosen index refer to the same
            // snapshot of the folder.
            var files = GetAll().ToList();

            if (!files.Any())
            {
                Logger.Debug("Found no suitable file in " + GetRootPictureDirectory().FullName + ", returning the default picture");
                path = $"{HomePicturePath}{Path.DirectorySeparatorChar}default.jpeg";
            }
            else
            {
                var index = Random.Next(0, files.Count());
                path = files[index];
                Logger.Trace("Found " + files.Count + " home pictures, randomly selected index : " + index);
            }
            return path;
        }


        public IEnumerable<string> GetAll()
        {
            bool Filter(IDiskFile f)
            {
                // The extension match ignores case. Both size bounds are exclusive, so a
                // 25000-byte file is skipped and a 25001-byte file is kept.
                return UIFileUploads.HomePictureAllowedFileExtensions.Any(e => f.Extension.Equals(e, StringComparison.OrdinalIgnoreCase)) && f.Length > 25000 && f.Length < 1000000;
            }

            var rootDir = GetRootPictureDirectory();
            // Each file becomes separator, folder, separator, file name: a web path, not a disk
            // path. The sequence is lazy, so every enumeration reads the directory again.
            return _directoryManager.GetFilesFromDirectory(rootDir, Filter).Select(f => $"{Path.DirectorySeparatorChar}{HomePicturePath}{Path.DirectorySeparatorChar}{f.Name}");
        }

        public IDiskDirectory GetRootPictureDirectory()
        {
            string wwwRootPath = _hostingEnvironment.GetWebRootPath();
            return _directoryManager.GetDirectory(Path.Combine(wwwRootPath, HomePicturePath));
        }
    }
}

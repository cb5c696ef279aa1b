/*
 * Chooses a home page picture from a directory under the web root. GetAll keeps files whose
 * extension is allowed and whose size falls within fixed bounds, and returns them as web-relative
 * paths. GetRandomPicture picks one of these at random, or falls back to default.jpeg when none
 * qualify. Both rely on GetRootPictureDirectory, which combines the web root with the home picture
 * path.
 */
using CalreVik.Contracts.Constants.UI;
using CalreVik.Front.BLL.MVC;
using CalreVik.Framework.FileSystem;
using CalreVik.Framework.FileSystem.Types;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CalreVik.Front.BLL.Pictures.HomePicture
{
    public class HomePictureService : IHomePictureService
    {
        private readonly IWebsiteHostingHelper _hostingEnvironment;
        private readonly IDirectoryManager _directoryManager;
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private static string HomePicturePath = UIPathsConsts.HomePicturesDefaultPath;
        /// <summary>
        /// One static Random is shared by all instances, rather than a new one being seeded on each
        /// call.
        /// </summary>
        private static readonly Random Random = new Random();

        public HomePictureService(IWebsiteHostingHelper hostingEnvironment, IDirectoryManager directoryManager)
        {
            _hostingEnvironment = hostingEnvironment;
            _directoryManager = directoryManager;
        }
        public string GetRandomPicture()
        {
            string resultPath;

            var all = GetAll().ToList();
            if (all.Any() == false)
            {
                Logger.Debug("Found no suitable file in " + GetRootPictureDirectory().FullName + ", returning the default picture");
                // The fallback path has no leading separator, unlike the paths built by GetAll.
                resultPath = $"{HomePicturePath}{Path.DirectorySeparatorChar}default.jpeg";
            }
            else
            {
                // The upper bound of Next is exclusive, so with 3 files the index is 0, 1 or 2.
                var index = Random.Next(0, all.Count());
                resultPath = all[index];
                Logger.Trace("Found " + all.Count + " home pictures, randomly selected index : " + index);
            }

            return resultPath;
        }

        public IEnumerable<string> GetAll()
        {
            bool Filter(IDiskFile f)
            {
                // The extension match ignores case, and both size limits are strict: a Length of
                // exactly 25000 or exactly 1000000 is rejected.
                return UIFileUploads.HomePictureAllowedFileExtensions.Any(e => f.Extension.Equals(e, StringComparison.OrdinalIgnoreCase))
                    && f.Length > 25000 && f.Length < 1000000;
            }

            var root = GetRootPictureDirectory();

            // Each result is separator, home picture path, separator and file name; for example,
            // a.jpg gives a path that starts with the separator and ends in a.jpg.
            return _directoryManager.GetFilesFromDirectory(root, Filter, false).Select(f => $"{Path.DirectorySeparatorChar}{HomePicturePath}{Path.DirectorySeparatorChar}{f.Name}");
        }

        public IDiskDirectory GetRootPictureDirectory()
        {
            var webrootPath = _hostingEnvironment.GetWebRootPath();

            return _directoryManager.GetDirectory(Path.Combine(webrootPath, HomePicturePath));
        }
    }
}

/*
 * Shared base for the picture services. Subclasses supply an upload folder and a default folder,
 * and the base turns picture names into physical paths under the web root. It also builds browser
 * complements through the resource service. CopyPicture buffers an upload in memory, checks that
 * it is a picture, checks that it can be rescaled to the requested format, resizes it keeping its
 * ratio, and saves it to the upload folder, reporting each outcome as a PictureUpdateResult.
 */
using CalreVik.Front.BLL.Enums;
using CalreVik.Front.BLL.MVC;
using CalreVik.Front.BLL.Resource;
using CalreVik.Framework.FileSystem;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.ImageProcessing;
using CalreVik.Framework.ImageProcessing.Abstractions;
using CalreVik.Framework.Net;
using Microsoft.AspNetCore.Http;
using NLog;
using System;
using System.IO;

namespace CalreVik.Front.BLL.Pictures
{
    public abstract class PictureBase : IPictureBase
    {
        private readonly IWebsiteHostingHelper _websiteHostingHelper;
        private readonly IFileManager _fileManager;
        private readonly IPictureManager _pictureManager;
        private readonly IPictureRescaleManager _pictureRescaleManager;
        private readonly IResourceManagementService _resourceManagementService;
        /// <summary>
        /// Both folders are relative to the web root; the upload folder receives copies and is the
        /// folder used for complements.
        /// </summary>
        public abstract string PictureDestinationPath { get; }
        public abstract string DefaultPicturePath { get; }


        #region Logger
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        #endregion

        #region Constructor
        protected PictureBase(IWebsiteHostingHelper websiteHostingHelper, IFileManager fileManager, IPictureManager pictureManager, IPictureRescaleManager pictureRescaleManager, IResourceManagementService resourceManagementService)
        {
            _websiteHostingHelper = websiteHostingHelper ?? throw new ArgumentNullException(nameof(websiteHostingHelper));
            _fileManager = fileManager ?? throw new ArgumentNullException(nameof(fileManager));
            _pictureManager = pictureManager ?? throw new ArgumentNullException(nameof(pictureManager));
            _pictureRescaleManager = pictureRescaleManager ?? throw new ArgumentNullException(nameof(pictureRescaleManager));
            _resourceManagementService = resourceManagementService ?? throw new ArgumentNullException(nameof(resourceManagementService));
        }
        #endregion

        #region Methods
        public PictureUpdateResult CopyPicture(IFormFile file, PictureFormat pictureFormat, string destFileName = null)
        {
            // destFileName, when given, changes only the saved file name; the MIME guess and the
            // in-memory file still use the uploaded name.
            var fileName = GetPictureName(file);
            // The path is built before the try block, so an exception raised while building it is
            // not turned into InternalError.
            var destPath = GetPicturePhysicalPath(destFileName ?? fileName, false);

            try
            {
                using (var stream = new MemoryStream())
                {
                    file.CopyTo(stream);
                    var memFile = new MemoryFile(fileName, MimeHelper.GuessMimeType(fileName), stream);

                    // VerifyIsPicture also yields the builder that the resolution check needs, so
                    // the two checks must run in this order.
                    if (!_pictureManager.VerifyIsPicture(memFile, out var builder, null))
                    {
                        return PictureUpdateResult.NotAPicture;
                    }

                    // A picture that cannot be rescaled to the format is rejected before anything
                    // is written to disk.
                    if (!_pictureRescaleManager.CanRescaleToSize(builder, pictureFormat))
                    {
                        return PictureUpdateResult.InvalidResolution;
                    }

                    Logger.Debug($"Resizing picture {pictureFormat.Width}x{pictureFormat.Height}");
                    var resizedFile = _pictureRescaleManager.ResizePreserveRatio(memFile, pictureFormat, null, "#ffffffff");

                    Logger.Debug("saving to disk. Destination path : " + destPath);

                    // The resized file, not the original upload, is written to disk.
                    _fileManager.SaveToDisk(resizedFile, destPath);
                }

                return PictureUpdateResult.Success;
            }
            catch (Exception e)
            {
                // Any exception from the copy, the checks, the resize or the save is logged and
                // reported as InternalError.
                Logger.Error(e);
                return PictureUpdateResult.InternalError;
            }
        }

        public virtual string GetPictureName(IFormFile picture)
        {
            // Keeps only the file-name part of the client-supplied name; subclasses can override
            // this to rename uploads.
            return Path.GetFileName(picture.FileName);
        }

        protected string GetPicturePhysicalPath(string pictureName, bool defaultFolder)
        {
            var webRootPath = _websiteHostingHelper.GetWebRootPath();
            // The flag selects the folder; for example, ("a.png", true) gives the web root,
            // DefaultPicturePath and a.png combined.
            var folder = defaultFolder ? DefaultPicturePath : PictureDestinationPath;

            return Path.Combine(webRootPath, folder, pictureName);
        }

        protected string GetPictureNameComplement(string pictureName)
        {
            // The complement is always resolved in the upload folder, whatever folder the picture
            // actually came from.
            var path = Path.Combine(PictureDestinationPath, pictureName);

            return _resourceManagementService.GetResourcePathComplementForBrowser(path);
        }

        private string GetDefaultPicturePhysicalPath(string pictureName)
        {
            var webRootPath = _websiteHostingHelper.GetWebRootPath();

            return Path.Combine(webRootPath, DefaultPicturePath, pictureName);
        }

        public bool HaveDefaultPicture(string pictureName)
        {
            // Null or empty names return false without touching the disk.
            if (string.IsNullOrEmpty(pictureName))
                return false;
            var test = GetDefaultPicturePhysicalPath(pictureName);
            return File.Exists(test);
            
        }  
        #endregion
    }
}

/*
 * Saves uploaded pictures under the web root, rescaled to a requested format, and resolves paths
 * to saved and default pictures. Derived classes supply the two subfolders through the abstract
 * properties. Physical paths are built as web root + subfolder + file name. CopyPicture buffers
 * the upload in memory, checks that it is a picture and that it can be rescaled, resizes it
 * keeping its ratio, and writes the result to disk. Each outcome becomes a PictureUpdateResult
 * value instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CalreVik.Framework.FileSystem;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.ImageProcessing;
using CalreVik.Framework.ImageProcessing.Abstractions;
using CalreVik.Framework.ImageProcessing.ImageTypes;
using CalreVik.Framework.Net;
using CalreVik.Front.BLL.Enums;
using CalreVik.Front.BLL.MVC;
using CalreVik.Front.BLL.Resource;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.BLL.Pictures;

public abstract class PictureBase : IPictureBase
{
    private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

    #region Champs privés

    private readonly IWebsiteHostingHelper  _websiteHostingHelper;
    private readonly IFileManager           _fileManager;
    private readonly IPictureManager        _pictureManager;
    private readonly IPictureRescaleManager _pictureRescaleManager;

    private readonly IResourceManagementService _resourceManagementService;
    #endregion

    /// <summary>
    /// Subfolder under the web root where copied pictures are written; it is also the base of the
    /// browser path built by GetPictureNameComplement.
    /// </summary>
    public abstract string PictureDestinationPath { get; }
    /// <summary>
    /// Subfolder under the web root holding default pictures, read by HaveDefaultPicture and by
    /// GetPicturePhysicalPath when defaultFolder is true.
    /// </summary>
    public abstract string DefaultPicturePath { get; }

    #region Constructeurs

    protected PictureBase
    (
        IWebsiteHostingHelper  websiteHostingHelper,
        IFileManager           fileManager,
        IPictureManager        pictureManager,
        IPictureRescaleManager pictureRescaleManager,
        IResourceManagementService resourceManagementService
    )
    {
        _websiteHostingHelper  = websiteHostingHelper  ?? throw new ArgumentNullException(nameof(websiteHostingHelper));
        _fileManager           = fileManager           ?? throw new ArgumentNullException(nameof(fileManager));
        _pictureManager        = pictureManager        ?? throw new ArgumentNullException(nameof(fileManager));
        _pictureRescaleManager = pictureRescaleManager ?? throw new ArgumentNullException(nameof(pictureRescaleManager));
        _resourceManagementService = resourceManagementService ?? throw new ArgumentNullException(nameof(resourceManagementService));
    }

    #endregion

    #region Sauvegarde d'une nouvelle image

    /// <summary>
    /// destFileName only renames the saved file. The in-memory file keeps the uploaded name, which
    /// is used to guess the MIME type. Any exception inside the try block is logged and returned as
    /// InternalError.
    /// </summary>
    public PictureUpdateResult CopyPicture(IFormFile file, PictureFormat pictureFormat,
        string destFileName = null)
    {
        // The name and destination path are computed before the try block, so an exception here
        // reaches the caller instead of becoming InternalError.
        string pictureName = GetPictureName(file);
        var destinationPath = GetPicturePhysicalPath(destFileName ?? pictureName, false);

        try
        {
            // The whole upload is copied into memory before any check, so its full size is held at
            // once.
            using var memoryStream = new MemoryStream();
            file.CopyTo(memoryStream);
            // The MIME type is guessed from the file name's extension, not from the bytes.
            var memoryFile = new MemoryFile(pictureName, MimeHelper.GuessMimeType(pictureName), memoryStream);
            // recadrage
            if (!_pictureManager.VerifyIsPicture(memoryFile, out PictureInfo pictureInfo, (IEnumerable<IImageType>)null))
            {
                return PictureUpdateResult.NotAPicture;
            }

            // The rescale check runs before resizing, so an image the rescale manager rejects for
            // this format is never written to disk.
            if (!_pictureRescaleManager.CanRescaleToSize(pictureInfo, pictureFormat))
            {
                return PictureUpdateResult.InvalidResolution;
            }

            Logger.Debug($"Resizing picture {pictureFormat.Width}x{pictureFormat.Height}");
            // The colour argument "#ffffffff" is opaque white in ARGB hex notation.
            var pictureFromBase64PreservedRatio = _pictureRescaleManager.ResizePreserveRatio(memoryFile, pictureFormat,
                null, "#ffffffff");
            Logger.Debug("saving to disk. Destination path : " + destinationPath);
            _fileManager.SaveToDisk(pictureFromBase64PreservedRatio, destinationPath);

            return PictureUpdateResult.Success;
        }
        catch (Exception e)
        {
            Logger.Error(e);
            return PictureUpdateResult.InternalError;
        }
    }

    /// <summary>
    /// Keeps only the last segment of the client-supplied name, e.g. "dir/a.png" gives "a.png". It
    /// is virtual so that subclasses can choose another name.
    /// </summary>
    public virtual string GetPictureName(IFormFile picture)
    {
        return Path.GetFileName(picture.FileName);
    }

    /// <summary>
    /// With defaultFolder true the default folder is used, e.g. root "/www", default "img/def",
    /// name "a.png" gives "/www/img/def/a.png".
    /// </summary>
    protected string GetPicturePhysicalPath(string pictureName, bool defaultFolder)
    {
        var rootways = _websiteHostingHelper.GetWebRootPath();

        string subpath = defaultFolder ? DefaultPicturePath : PictureDestinationPath;
        var completePath = Path.Combine(rootways, subpath, pictureName);

        return completePath;
    }

    /// <summary>
    /// Builds the path relative to the destination folder, then lets the resource management
    /// service turn it into a path usable by the browser; the false flag is passed as it stands.
    /// </summary>
    protected string GetPictureNameComplement(string pictureName)
    {
        var completePath = Path.Combine(PictureDestinationPath, pictureName);

        return _resourceManagementService.GetResourcePathComplementForBrowser(completePath, false);
    }

    private string GetDefaultPicturePhysicalPath(string pictureName)
    {
        return Path.Combine(_websiteHostingHelper.GetWebRootPath(), DefaultPicturePath, pictureName);
    }

    /// <summary>
    /// Returns false for a null or empty name without touching the disk; otherwise it reports
    /// whether the file exists in the default folder.
    /// </summary>
    public bool HaveDefaultPicture(string pictureName)
    {
        if (string.IsNullOrEmpty(pictureName))
        {
            return false;
        }

        var completePath = GetDefaultPicturePhysicalPath(pictureName);

        return File.Exists(completePath);
    }

    #endregion
}

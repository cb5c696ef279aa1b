/*
 * Stores a user's uploaded picture for derived controllers. The first uploaded file is copied into
 * memory and wrapped with a MIME type guessed from its file name. It is then passed to
 * UserManagementService.UpdateUserPicture with the acting user's id. Any exception on the way is
 * logged as a warning and returned as PictureUpdateResult.PictureError instead of propagating.
 */
using CalreVik.Front.BLL.Security.UserManagement.UserPicture;
using CalreVik.Front.BLL.MVC.Controllers;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Users;
using NLog;
using CalreVik.Front.BLL.Enums;
using CalreVik.Framework.FileSystem.Types;
using System.IO;
using CalreVik.Framework.Net;

namespace CalreVik.Front.UI.Areas.Common.Controllers
{
    public abstract class UserPictureController : CalreVikControllerBase
    {
        #region Static logging instance
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        #endregion

        public UserPictureController() : base()
        {
        }

        protected PictureUpdateResult SavePicture(IUserInfos user, List<IFormFile> userPictures, long actingUserId)
        {
            try
            {
                Logger.Info("New users pictures uploaded : " + userPictures.Count.ToString() + " files");
                // Only the first file is used; further uploads are counted in the log but ignored,
                // and an empty list throws here and ends as PictureError.
                var userPicture = userPictures.First();

                using var fileStream = new MemoryStream();
                userPicture.CopyTo(fileStream);
                var memoryFile = new MemoryFile(userPicture.FileName, MimeHelper.GuessMimeType(userPicture.FileName), fileStream);

                return UserManagementService.UpdateUserPicture(user, memoryFile, actingUserId);
            }
            catch (Exception e)
            {
                Logger.Warn(e, "Error while updating user picture");
                return PictureUpdateResult.PictureError;
            }
        }
    }
}

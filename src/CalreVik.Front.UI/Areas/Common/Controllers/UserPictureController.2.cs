/*
 * Base for controllers that take an uploaded user picture. SavePicture copies the first uploaded
 * file into memory, guesses its MIME type from the file name and hands it to the user-management
 * service for the given user. Any exception, including the one First throws on an empty list, is
 * logged as a warning and returned as InternalError instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.Net;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.Front.BLL.Enums;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.Security.UserManagement;
using Microsoft.AspNetCore.Http;
using NLog;

namespace CalreVik.Front.UI.Areas.Common.Controllers
{
    public abstract class UserPictureController(IUserManagementService userManagementService) : CalreVikControllerBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        protected readonly IUserManagementService UserManagementService = userManagementService;

        protected PictureUpdateResult SavePicture(IUserInfos user, List<IFormFile> userPictures, long actingUserId)
        {
            try
            {
                Logger.Info(@"New users pictures uploaded : " + userPictures.Count() + @" files");
                // Only the first file is stored, even when the logged count is greater than one.
                var formFile = userPictures.First();
                using var memoryStream = new MemoryStream();
                formFile.CopyTo(memoryStream);
                var mimeType = MimeHelper.GuessMimeType(formFile.FileName);
                var picture = new MemoryFile(formFile.FileName, mimeType, memoryStream);
                return UserManagementService.UpdateUserPicture(user, picture, actingUserId);
            }
            catch (Exception e)
            {
                Logger.Warn(e, @"Error while updating user picture");
                return PictureUpdateResult.InternalError;
            }
        }
    }
}

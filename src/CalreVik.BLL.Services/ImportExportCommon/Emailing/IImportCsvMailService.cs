/*
 * Declares a single operation for sending mail based on a file import's result and a list of
 * users.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.Framework.FileSystem.FileImport.Result;

namespace CalreVik.BLL.Services.ImportExportCommon.Emailing
{
    public interface IImportCsvMailService
    {
        /// <summary>
        /// Returns nothing, so any failure can only surface as an exception from the
        /// implementation.
        /// </summary>
        void SendMailAfterImport(ImportFileResult result, List<IUserInfos> users);
    }
}

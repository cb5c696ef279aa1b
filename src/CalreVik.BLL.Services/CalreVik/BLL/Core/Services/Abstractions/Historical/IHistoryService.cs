/*
 * SetContext takes the consultation mode, rights and user; GetMetadataHistory returns history for
 * one metadata id, optionally bounded by begin and end dates.
 */
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Services.Historical;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using System;

namespace CalreVik.BLL.Core.Services.Abstractions.Historical
{
   public interface IHistoryService
   {
      void SetContext(MetadataConsultationModes preferredConsultationMode, UserRights rights, IUserInfos userInfos);

      HistoryServiceResult GetMetadataHistory(long metadataId, DateTime? dateBegin = null, DateTime? dateEnd = null);
   }
}

/*
 * Builds the creation, update and deletion audit details shown for an entity. Times are converted
 * to the user's time zone, and user ids are resolved to logins and full names. The three Load
 * overloads differ only in the source entity type, and each ends in LoadPropertiesFromUSerIds,
 * which calls the user service once for each id that is set. The formatted properties are computed
 * when read, so they reflect any later change to the time fields.
 */
using System;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Utilities;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.Framework.Helpers;

namespace CalreVik.Front.UI.Areas.Common.Models.FieldValues;

public class TrackingDetailsModel
{
    #region Properties
    public DateTime? CreationTime { get; set; }
    /// <summary>
    /// The dd/MM/yy pattern gives a two-digit day, month and year; the slash is the current
    /// culture's date separator. The result is null when there is no creation time.
    /// </summary>
    public string FormattedCreationTime => CreationTime == null ? null : CreationTime.Value.ToString("dd/MM/yy");
    public string UserLoginCreation { get; set; }
    public string UserFullNameCreation { get; set; }
    public DateTime? UpdateTime { get; set; }
    public string FormattedUpdateTime => UpdateTime == null ? null : UpdateTime.Value.ToString("dd/MM/yy");
    public string UserLoginLastUpdate { get; set; }
    public string UserFullNameUpdate { get; set; }
    public DateTime? DeleteTime { get; set; }
    /// <summary>
    /// Uses the standard "g" pattern, a short date plus a short time in the current culture, unlike
    /// the date-only pattern used for the other two times.
    /// </summary>
    public string FormattedDeleteTime => DeleteTime == null ? null : DeleteTime.Value.ToString("g");
    public string UserLoginDeletion { get; set; }
    /// <summary>
    /// Deleted status depends only on DeleteTime being set, not on whether a deleting user is
    /// known.
    /// </summary>
    public bool IsDeleted => DeleteTime != null;
    /// <summary>
    /// Falls back to CreationTime when there has been no update, which assumes CreationTime is set
    /// in that case. If both are null, reading Value throws InvalidOperationException.
    /// </summary>
    public DateTime LastUpdateDateTime => UpdateTime == null ? CreationTime!.Value : UpdateTime.Value;
    public string FormattedLastUpdateDateTime => DateTimeTools.FormatToLightDisplay(LastUpdateDateTime);
    #endregion
    public void Load(MetadataInstance metadataInstance, IUserService userService)
    {
        CreationTime = metadataInstance.CreationTime.ConvertToTimeZoneUser();
        UpdateTime = metadataInstance.UpdateTime.ConvertToTimeZoneUser();
        DeleteTime = metadataInstance.DeleteTime.ConvertToTimeZoneUser();
        LoadPropertiesFromUSerIds(metadataInstance.CreationUserId, metadataInstance.UpdateUserId, metadataInstance.DeleteUserId, userService);
    }
    public void Load(CalreVik.BLL.Core.Entities.ImpactAnalysis.ImpactAnalysisInstance impactAnalysisInstance, IUserService userService)
    {
        CreationTime = impactAnalysisInstance.CreationTime.ConvertToTimeZoneUser();
        UpdateTime = impactAnalysisInstance.UpdateTime.ConvertToTimeZoneUser();
        DeleteTime = impactAnalysisInstance.DeleteTime.ConvertToTimeZoneUser();
        this.LoadPropertiesFromUSerIds(impactAnalysisInstance.CreationUserId, impactAnalysisInstance.UpdateUserId, impactAnalysisInstance.DeleteUserId, userService);
    }

    public void Load(CalreVik.BLL.Core.Entities.Associations.AssociationInstance associationInstance, IUserService userService)
    {
        CreationTime = associationInstance.CreationTime.ConvertToTimeZoneUser();
        UpdateTime = associationInstance.UpdateTime.ConvertToTimeZoneUser();
        DeleteTime = associationInstance.DeleteTime.ConvertToTimeZoneUser();
        LoadPropertiesFromUSerIds(associationInstance.CreationUserId, associationInstance.UpdateUserId, associationInstance.DeleteUserId, userService);
    }

    /// <summary>
    /// Each id that is set costs one GetById call. A null id leaves the matching login and name
    /// properties untouched. For deletion only the login is filled; no full name is resolved.
    /// </summary>
    private void LoadPropertiesFromUSerIds(long? creationUserId, long? updateUserId, long? deleteUserId, IUserService userService)
    {
        if (creationUserId.HasValue)
        {
            var userCreation = userService.GetById(creationUserId.Value, false, false);
            UserLoginCreation = userCreation.Login; UserFullNameCreation = UserHelper.GetFullName(userCreation, false);
        }
        if (updateUserId.HasValue)
        {
            var userUpdate = userService.GetById(updateUserId.Value, false, false);
            UserLoginLastUpdate = userUpdate.Login; UserFullNameUpdate = UserHelper.GetFullName(userUpdate, false);
        }
        if (deleteUserId.HasValue)
        {
            var userDeletion = userService.GetById(deleteUserId.Value, false, false);
            UserLoginDeletion = userDeletion.Login;
        }
    }
}

/*
 * Converts between the stored user record and the User entity, including the user's group
 * memberships, roles and settings. Forward mapping copies each scalar column, then runs the three
 * injected child mappers over the record's collections and loads the mapped settings into the
 * entity's settings collection. Reverse mapping writes only scalar columns and fills audit fields:
 * creation time on every call, and update time depending on the entity's state, sometimes updating
 * the source entity as well.
 */
using System;
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.Users.UserSettings;
using CalreVik.BLL.Core.Mapping.DALToBLL.Settings;
using CalreVik.DAL.Model;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL;

/// <summary>
/// Mapper for <see cref="User"/>.
/// </summary>
public class UsersRecordDALToBLLMapper : BaseMapper<UsersRecord, User>
{
    /// <summary>
    /// Child mappers used only by MapToInstance to convert the record's group membership, role and
    /// setting collections.
    /// </summary>
    private readonly UserSettingsRecordDALToBLLMapper _userSettingMapper;
    private readonly UserInUserGroupsRecordDALToBLLMapper _userInUserGroupMapper;
    private readonly UserRolesRecordDALToBLLMapper _userRolesRecordMapper;

    /// <summary>
    /// Initializes a new instance of the <see cref="UsersRecordDALToBLLMapper"/> class.
    /// </summary>
    /// <param name="userSettingMapper">User setting mapper.</param>
    /// <param name="userInUserGroupMapper">User in usergroup mapper.</param>
    /// <param name="userRolesRecordMapper">User roles rec mapper.</param>
    public UsersRecordDALToBLLMapper(
        UserSettingsRecordDALToBLLMapper userSettingMapper,
        UserInUserGroupsRecordDALToBLLMapper userInUserGroupMapper,
        UserRolesRecordDALToBLLMapper userRolesRecordMapper)
    {
        _userSettingMapper = userSettingMapper;
        _userInUserGroupMapper = userInUserGroupMapper;
        _userRolesRecordMapper = userRolesRecordMapper;
    }

    /// <inheritdoc />
    public override User Map(UsersRecord source)
    {
        var instance = new User();
        this.MapToInstance(source, instance);
        return instance;
    }

    /// <inheritdoc />
    public override UsersRecord ReverseMap(User source)
    {
        UsersRecord target = new UsersRecord();
        this.ReverseMapToInstance(source, target);
        return target;
    }

    /// <inheritdoc />
    public override void MapToInstance(UsersRecord source, User target)
    {
        target.Id = source.UserId;
        target.LastName = source.LastName;
        target.FirstName = source.FirstName;
        target.Login = source.Login;
        target.PasswordHash = source.Password;
        target.Email = source.Email;
        target.LastConnection = source.LastConnection;
        target.AccountEnabled = source.AccountEnabled;
        target.DefaultLanguageId = source.DefaultLanguageId;
        target.PictureKey = source.PictureKey;
        target.VisibleForCustomer = source.VisibleForCustomer;
        target.CreationTime = source.CreationTime;
        target.CreationUserId = source.CreationUserId;
        target.UpdateTime = source.UpdateTime;
        target.UpdateUserId = source.UpdateUserId;
        target.DeleteTime = source.DeleteTime;
        target.DeleteUserId = source.DeleteUserId;

        // Each collection goes through MapList of its child mapper, so role entities receive the
        // services held by the injected UserRolesRecordDALToBLLMapper.
        target.UserInUserGroups = _userInUserGroupMapper.MapList(source.UserInUserGroups);
        target.UserRoles = _userRolesRecordMapper.MapList(source.UserRoles);
        List<UserSetting> userSettings = _userSettingMapper.MapList(source.UserSettings);
        // Settings are not assigned as a list but passed to Load on the entity's
        // SettingsCollection.
        target.SettingsCollection.Load(userSettings);
    }

    /// <inheritdoc />
    public override void ReverseMapToInstance(User source, UsersRecord target)
    {
        if (source.Id.HasValue)
        {
            target.UserId = source.Id.Value;
        }

        target.LastName = source.LastName;
        target.FirstName = source.FirstName;
        target.Login = source.Login;
        target.Password = source.PasswordHash;
        target.Email = source.Email;
        target.LastConnection = source.LastConnection;
        target.AccountEnabled = source.AccountEnabled;
        // The default language must be set; GetValueOrThrow is given the message used when it is
        // not.
        target.DefaultLanguageId = source.DefaultLanguageId.GetValueOrThrow("DefaultLanguageId not set");
        target.PictureKey = source.PictureKey;
        target.VisibleForCustomer = source.VisibleForCustomer;
        // A null creation time becomes the current UTC time on both record and entity; an existing
        // one is kept.
        source.CreationTime = target.CreationTime = source.CreationTime ?? DateTime.UtcNow;
        target.CreationUserId = source.CreationUserId;
        // Update fields are written only for entities not flagged as new; for a new entity the
        // record's update fields keep their defaults.
        if (source.IsNew == false)
        {
            if (source.DeleteUserId == null && source.FillUpdateProperties)
            {
                // The update time is the current UTC time when the entity has an Id and null when
                // it has none, and it is written back to the source. For example, Id 5 gives now
                // and a null Id gives null.
                source.UpdateTime = target.UpdateTime = source.Id != null ? DateTime.UtcNow : null;
                target.UpdateUserId = source.UpdateUserId;
            }
            else
            {
                // Deleted entities, and entities with FillUpdateProperties off, keep their
                // existing update time and user.
                target.UpdateTime = source.UpdateTime;
                target.UpdateUserId = source.UpdateUserId;
            }
        }

        target.DeleteTime = source.DeleteTime;
        target.DeleteUserId = source.DeleteUserId;
    }
}

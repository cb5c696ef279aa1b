/*
 * Copies user token data between the stored record and the UserToken entity in both directions;
 * Map and ReverseMap each create a new object and delegate to the matching instance method.
 */
using System;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.DAL.Model;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL;

/// <summary>
/// Mapper for <see cref="UserToken"/>.
/// </summary>
public class UserTokensRecordDALToBLLMapper : BaseMapper<UserTokensRecord, UserToken>
{

    /// <inheritdoc />
    public override UserToken Map(UserTokensRecord source)
    {
        var instance = new UserToken();
        this.MapToInstance(source, instance);
        return instance;
    }

    /// <inheritdoc />
    public override UserTokensRecord ReverseMap(UserToken source)
    {
        UserTokensRecord target = new UserTokensRecord();
        this.ReverseMapToInstance(source, target);
        return target;
    }

    /// <inheritdoc />
    public override void MapToInstance(UserTokensRecord source, UserToken target)
    {
        target.Id = source.UserTokenId;
        target.UserId = source.UserId;
        target.TokenValue = source.TokenValue;
        target.DateUsage = source.DateUsage;
        target.DateDisabled = source.DateDisabled;
        target.CreationTime = source.CreationTime;
        target.Usage = source.Usage;
    }

    /// <inheritdoc />
    public override void ReverseMapToInstance(UserToken source, UserTokensRecord target)
    {
        // A missing Id leaves UserTokenId at the record's default, so a new token gets no key from
        // this mapper.
        if (source.Id.HasValue)
        {
            target.UserTokenId = source.Id.Value;
        }

        target.UserId = source.UserId;
        target.TokenValue = source.TokenValue;
        target.DateUsage = source.DateUsage;
        target.DateDisabled = source.DateDisabled;
        target.Usage = source.Usage;

        // A null creation time becomes the current UTC time and is written back to the source, so
        // entity and record hold the same value; a time that is already set is kept on both.
        source.CreationTime = target.CreationTime = source.CreationTime ?? DateTime.UtcNow;
    }
}

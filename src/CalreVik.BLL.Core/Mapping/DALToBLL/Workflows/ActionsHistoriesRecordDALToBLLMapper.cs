/*
 * Converts between stored action history records and ActionsHistory entities and fills in creation
 * audit data when mapping back to a record. Forward mapping copies each column as is. Reverse
 * mapping requires an action id, gives a missing creation time the current UTC time, and fills a
 * missing creation user from the currently acting user, writing both values back to the source
 * entity.
 */
using System;
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.DAL.Model;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;

/// <summary>
/// Mapper for <see cref="ActionsHistory"/>.
/// </summary>
public class ActionsHistoriesRecordDALToBLLMapper : BaseMapper<ActionsHistoriesRecord, ActionsHistory>
{
    /// <summary>
    /// Resolved from the Autofac container through DependencyLocator on the first read of Value, so
    /// construction needs no container access and the lookup runs at most once per mapper instance.
    /// </summary>
    private readonly Lazy<IActingUserManager> _actingUserManager;

    /// <summary>
    /// Initializes a new instance of the <see cref="ActionsHistoriesRecordDALToBLLMapper"/> class.
    /// </summary>
    public ActionsHistoriesRecordDALToBLLMapper()
    {
        _actingUserManager = new Lazy<IActingUserManager>(() => DependencyLocator.Container.Resolve<IActingUserManager>());
    }

    /// <inheritdoc />
    public override ActionsHistory Map(ActionsHistoriesRecord source)
    {
        var instance = new ActionsHistory();
        MapToInstance(source, instance);
        return instance;
    }

    /// <inheritdoc />
    public override ActionsHistoriesRecord ReverseMap(ActionsHistory source)
    {
        ActionsHistoriesRecord target = new ActionsHistoriesRecord();
        ReverseMapToInstance(source, target);
        return target;
    }

    /// <inheritdoc />
    public override void MapToInstance(ActionsHistoriesRecord source, ActionsHistory target)
    {
        target.Id = source.ActionsHistoryId;
        target.AssociationId = source.AssociationId;
        target.MetadataId = source.MetadataId;
        target.ActionId = source.ActionId;
        target.Status = source.Status;
        target.Message = source.Message;
        target.CreationTime = source.CreationTime;
        target.CreationUserId = source.CreationUserId;
    }

    /// <inheritdoc />
    public override void ReverseMapToInstance(ActionsHistory source, ActionsHistoriesRecord target)
    {
        if (source.Id.HasValue)
        {
            target.ActionsHistoryId = source.Id.Value;
        }

        target.AssociationId = source.AssociationId;
        target.MetadataId = source.MetadataId;
        // The action id has to be present; GetValueOrThrow is given the message used when it is
        // not.
        target.ActionId = source.ActionId.GetValueOrThrow("Unable to resolve action id");
        target.Status = source.Status;
        target.Message = source.Message;
        source.CreationTime = target.CreationTime = source.CreationTime ?? DateTime.UtcNow;
        // The acting user is asked only when the entity has no creation user, and the result is
        // kept on the source so record and entity agree; if neither supplies a user, the
        // acting-user message goes to GetValueOrThrow.
        source.CreationUserId = source.CreationUserId ?? _actingUserManager.Value.GetCurrentlyActingUserId(true);
        target.CreationUserId = source.CreationUserId.GetValueOrThrow("Unable to resolve acting user");
    }
}

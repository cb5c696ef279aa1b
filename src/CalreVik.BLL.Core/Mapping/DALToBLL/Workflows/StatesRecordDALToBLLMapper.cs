/*
 * Converts a stored workflow state row to its business entity and back. Map gives each new State
 * the injected translation provider and copies every column through MapToInstance. ReverseMap
 * fills a blank record through ReverseMapToInstance, which also completes the audit data. A
 * missing creation time or creation user is supplied, stored on the record and written back onto
 * the entity, so the argument is changed by the call.
 */
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;

public class StatesRecordDALToBLLMapper : BaseMapper<StatesRecord, State>
{
    private readonly IEntityTranslationProvider _entityTranslationProvider;
    /// <summary>
    /// Wrapped in Lazy and resolved from DependencyLocator.Container on the first Value access, so
    /// building the mapper does not touch the container. Only a reverse map of a state without a
    /// CreationUserId reaches it.
    /// </summary>
    private readonly Lazy<IActingUserManager> _actingUserManager;

    public StatesRecordDALToBLLMapper(IEntityTranslationProvider entityTranslationProvider)
    {
        _actingUserManager = new Lazy<IActingUserManager>(() =>
            DependencyLocator.Container.Resolve<IActingUserManager>());

        _entityTranslationProvider = entityTranslationProvider;
    }
    public override State Map(StatesRecord source)
    {
        State target = new State(_entityTranslationProvider);
        MapToInstance(source, target);

        return target;
    }

    public override StatesRecord ReverseMap(State source)
    {
        StatesRecord target = new StatesRecord();
        ReverseMapToInstance(source, target);

        return target;
    }

    public override void MapToInstance(StatesRecord source, State target)
    {
        target.Id = source.StateId;
        target.WorkflowId = source.WorkflowId;
        target.ExpirationTransitionId = source.ExpirationTransitionId;
        target.InternalName = source.InternalName;
        target.InternalDescription = source.InternalDescription;
        target.DisplayColor = source.DisplayColor;
        target.DaysBeforeExpiration = source.DaysBeforeExpiration;
        target.IsStart = source.IsStart;
        target.IsFinal = source.IsFinal;
        target.CreationTime = source.CreationTime;
        target.CreationUserId = source.CreationUserId;
        target.DeleteTime = source.DeleteTime;
        target.DeleteUserId = source.DeleteUserId;
    }

    public override void ReverseMapToInstance(State source, StatesRecord target)
    {
        // A new state without an Id leaves the record's StateId as it was.
        if (source.Id.HasValue)
        {
            target.StateId = source.Id.Value;
        }

        target.WorkflowId = source.WorkflowId;
        target.ExpirationTransitionId = source.ExpirationTransitionId;
        target.InternalName = source.InternalName;
        target.InternalDescription = source.InternalDescription;
        target.DisplayColor = source.DisplayColor;
        target.DaysBeforeExpiration = source.DaysBeforeExpiration;
        target.IsStart = source.IsStart;
        target.IsFinal = source.IsFinal;
        // The entity and the record share one timestamp. A state with no CreationTime gets
        // DateTime.UtcNow on both, and a later reverse map reuses it.
        source.CreationTime = target.CreationTime = source.CreationTime ?? DateTime.UtcNow;
        // An explicit CreationUserId wins. Only when it is null is the currently acting user
        // asked. The result is written back to the entity before GetValueOrThrow unwraps it for
        // the record's non-nullable column.
        long? actingUserId = source.CreationUserId ?? _actingUserManager.Value.GetCurrentlyActingUserId(true);
        source.CreationUserId = actingUserId;
        target.CreationUserId = actingUserId.GetValueOrThrow("Unable to resolve acting user");
        // Delete time and delete user copy as they are, null included.
        target.DeleteTime = source.DeleteTime;
        target.DeleteUserId = source.DeleteUserId;
        }
    }

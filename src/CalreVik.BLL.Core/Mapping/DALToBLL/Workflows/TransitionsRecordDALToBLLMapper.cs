/*
 * Converts a stored workflow transition row to its business entity and back. Map builds each
 * Transition with the injected translation provider and state service, then copies the columns
 * through MapToInstance. ReverseMap fills a blank record through ReverseMapToInstance. That method
 * requires an arrival state and supplies any missing creation time and creation user, writing both
 * back onto the entity it was given.
 */
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;

public class TransitionsRecordDALToBLLMapper : BaseMapper<TransitionsRecord, Transition>
{
    /// <summary>
    /// Resolved lazily from DependencyLocator.Container. The container is first asked only when a
    /// reverse map meets a transition without a CreationUserId.
    /// </summary>
    private readonly Lazy<IActingUserManager> _actingUserManager;
    private readonly IEntityTranslationProvider _entityTranslationProvider;
    private readonly IStateService _stateService;

    public TransitionsRecordDALToBLLMapper(IEntityTranslationProvider entityTranslationProvider, IStateService stateService)
    {
        _actingUserManager = new Lazy<IActingUserManager>(() =>
            DependencyLocator.Container.Resolve<IActingUserManager>());
        _entityTranslationProvider = entityTranslationProvider;
        _stateService = stateService;

    }

    public override Transition Map(TransitionsRecord source)
    {
        // Every Transition made here carries the translation provider and the state service that
        // were injected into the mapper.
        Transition target = new Transition(_entityTranslationProvider, _stateService);
        MapToInstance(source, target);

        return target;
    }

    public override TransitionsRecord ReverseMap(Transition source)
    {
        TransitionsRecord target = new TransitionsRecord();
        ReverseMapToInstance(source, target);

        return target;
    }

    public override void MapToInstance(TransitionsRecord source, Transition target)
    {
        target.Id = source.TransitionId;
        target.ArrivalStateId = source.ArrivalStateId;
        target.InternalName = source.InternalName;
        target.InternalDescription = source.InternalDescription;
        target.IsStart = source.IsStart;
        target.CreationTime = source.CreationTime;
        target.CreationUserId = source.CreationUserId;
        target.DeleteTime = source.DeleteTime;
        target.DeleteUserId = source.DeleteUserId;
    }

    public override void ReverseMapToInstance(Transition source, TransitionsRecord target)
    {
        if (source.Id.HasValue)
        {
            target.TransitionId = source.Id.Value;
        }

        // ArrivalStateId is optional on the entity but required on the record, so GetValueOrThrow
        // unwraps it.
        target.ArrivalStateId = source.ArrivalStateId.GetValueOrThrow("Unable to resolve arrival state id");
        target.InternalName = source.InternalName;
        target.InternalDescription = source.InternalDescription;
        target.IsStart = source.IsStart;
        // Entity and record share one timestamp. A null CreationTime becomes DateTime.UtcNow on
        // both, so mapping the same entity again keeps that time.
        source.CreationTime = target.CreationTime = source.CreationTime ?? DateTime.UtcNow;
        // The entity's own creation user takes precedence. Otherwise the acting user is looked up
        // and stored back on the entity, then unwrapped for the record's required column.
        long? actingUserId = source.CreationUserId ?? _actingUserManager.Value.GetCurrentlyActingUserId(true);
        source.CreationUserId = actingUserId;
        target.CreationUserId = actingUserId.GetValueOrThrow("Unable to resolve acting user");
        target.DeleteTime = source.DeleteTime;
        target.DeleteUserId = source.DeleteUserId;
    }

    }

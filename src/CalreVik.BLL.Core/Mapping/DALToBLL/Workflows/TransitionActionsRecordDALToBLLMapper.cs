/*
 * Converts a stored row that places an action on a workflow transition to its business entity and
 * back. Map constructs the entity with the injected action service and copies fields through
 * MapToInstance. ReverseMap fills a blank record through ReverseMapToInstance.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.DAL.Model;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;

public class TransitionActionsRecordDALToBLLMapper : BaseMapper<TransitionActionsRecord, TransitionAction>
{
    /// <summary>
    /// Handed to each entity that Map creates. The mapper itself makes no calls on it.
    /// </summary>
    private readonly IActionService _actionService;

    public TransitionActionsRecordDALToBLLMapper(IActionService actionService)
    {
        _actionService = actionService;
    }

    public override TransitionAction Map(TransitionActionsRecord source)
    {
        TransitionAction target = new TransitionAction(_actionService);
        MapToInstance(source, target);

        return target;
    }

    public override TransitionActionsRecord ReverseMap(TransitionAction source)
    {
        TransitionActionsRecord target = new TransitionActionsRecord();
        ReverseMapToInstance(source, target);

        return target;
    }

    public override void MapToInstance(TransitionActionsRecord source, TransitionAction target)
    {
        target.Id = source.TransitionActionId;
        target.TransitionId = source.TransitionId;
        target.ActionId = source.ActionId;
        target.ExecutionOrder = source.ExecutionOrder;
    }

    public override void ReverseMapToInstance(TransitionAction source, TransitionActionsRecord target)
    {
        // Only an entity that already has an Id sets the record's key.
        if (source.Id.HasValue)
        {
            target.TransitionActionId = source.Id.Value;
        }

        // TransitionId and ActionId are unwrapped by GetValueOrThrow for the record.
        // ExecutionOrder copies unchanged in both directions.
        target.TransitionId = source.TransitionId.GetValueOrThrow("Unable to resolve transition id");
        target.ActionId = source.ActionId.GetValueOrThrow("Unable to resolve action id");
        target.ExecutionOrder = source.ExecutionOrder;
    }
    }

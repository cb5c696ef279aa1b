/*
 * Converts a stored row that links a transition to a start state to the matching business entity
 * and back. Each direction builds a fresh target and delegates to its ...ToInstance method.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.DAL.Model;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;

public class TransitionsStartStatesRecordDALToBLLMapper : BaseMapper<TransitionsStartStatesRecord, TransitionsStartState>
{

    public override TransitionsStartState Map(TransitionsStartStatesRecord source)
    {
        TransitionsStartState target = new TransitionsStartState();
        MapToInstance(source, target);

        return target;
    }

    public override TransitionsStartStatesRecord ReverseMap(TransitionsStartState source)
    {
        TransitionsStartStatesRecord target = new TransitionsStartStatesRecord();
        ReverseMapToInstance(source, target);

        return target;
    }

    public override void MapToInstance(TransitionsStartStatesRecord source, TransitionsStartState target)
    {
        // The record's TransitionsStartStatesId becomes the entity's Id, and both link ids copy
        // across unchanged.
        target.Id = source.TransitionsStartStatesId;
        target.StateId = source.StateId;
        target.TransitionId = source.TransitionId;
    }

    public override void ReverseMapToInstance(TransitionsStartState source, TransitionsStartStatesRecord target)
    {
        // The record's key is written only when the entity already has an Id.
        if (source.Id.HasValue)
        {
            target.TransitionsStartStatesId = source.Id.Value;
        }

        // Both ends of the link are required. StateId and TransitionId are unwrapped by
        // GetValueOrThrow, each with its own message.
        target.StateId = source.StateId.GetValueOrThrow("Unable to resolve state id");
        target.TransitionId = source.TransitionId.GetValueOrThrow("Unable to resolve transition id");
    }
    }

/*
 * Converts a stored row that grants or withholds a role's right to run a workflow transition to
 * its business entity and back. Map and ReverseMap create the target and delegate the field
 * copying to MapToInstance and ReverseMapToInstance.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.DAL.Model;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Mapping;

namespace CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;

public class RoleRightWorkflowTransitionsRecordDALToBLLMapper : BaseMapper<RoleRightWorkflowTransitionsRecord, RoleRightWorkflowTransition>
{

    public override RoleRightWorkflowTransition Map(RoleRightWorkflowTransitionsRecord source)
    {
        RoleRightWorkflowTransition target = new RoleRightWorkflowTransition();
        MapToInstance(source, target);

        return target;
    }

    public override RoleRightWorkflowTransitionsRecord ReverseMap(RoleRightWorkflowTransition source)
    {
        RoleRightWorkflowTransitionsRecord target = new RoleRightWorkflowTransitionsRecord();
        ReverseMapToInstance(source, target);

        return target;
    }

    public override void MapToInstance(RoleRightWorkflowTransitionsRecord source, RoleRightWorkflowTransition target)
    {
        target.Id = source.RoleRightWorkflowTransitionsId;
        target.RoleId = source.RoleId;
        target.TransitionId = source.TransitionId;
        // AllowExecution copies unchanged in both directions, so a record that is read and then
        // written back keeps its flag.
        target.AllowExecution = source.AllowExecution;
    }

    public override void ReverseMapToInstance(RoleRightWorkflowTransition source, RoleRightWorkflowTransitionsRecord target)
    {
        // The record's key is set only from an entity that already has an Id.
        if (source.Id.HasValue)
        {
            target.RoleRightWorkflowTransitionsId = source.Id.Value;
        }

        // RoleId and TransitionId are nullable on the entity but required on the record.
        // GetValueOrThrow unwraps each with its own message.
        target.RoleId = source.RoleId.GetValueOrThrow("no role id defined");
        target.TransitionId = source.TransitionId.GetValueOrThrow("no transition id defined");
        target.AllowExecution = source.AllowExecution;
    }
}

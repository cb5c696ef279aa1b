/*
 * Records whether one role may execute one workflow transition, keyed by RoleId and TransitionId,
 * with AllowExecution as the single right.
 */
using CalreVik.Framework.DAL.Types;
using System.Diagnostics;

namespace CalreVik.DAL.Model;

[DebuggerDisplay("RoleRightWorkflowTransitionsRecord Id={RoleRightWorkflowTransitionsId}")]
public class RoleRightWorkflowTransitionsRecord : IKeyedEntity
{
    public long RoleRightWorkflowTransitionsId { get; set; }

    public long RoleId { get; set; }

    public long TransitionId { get; set; }

    /// <summary>
    /// The right is stored as a flag rather than implied by the row, so a row can exist with
    /// execution denied.
    /// </summary>
    public bool AllowExecution { get; set; }

    public virtual RolesRecord Roles { get; set; }

    public virtual TransitionsRecord Transitions { get; set; }

    public bool IsNew
    {
        get
        {
            return !EntityId.HasValue;
        }
    }

    public long? EntityId
    {
        get
        {
            return this.RoleRightWorkflowTransitionsId == 0 ? (long?)null : this.RoleRightWorkflowTransitionsId;
        }
    }
}

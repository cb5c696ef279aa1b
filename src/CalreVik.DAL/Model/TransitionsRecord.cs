/*
 * Models one workflow transition: its ArrivalStateId, name, description, an IsStart flag, and
 * creation and deletion audit fields. Besides the States1 navigation, it holds five collections
 * for role right links, states, actions, start states and workflows. Each is created empty so it
 * can be filled before the transition has a key, and a zero TransitionId makes IsNew true.
 */
using CalreVik.Framework.DAL.Types;
using System.Collections.Generic;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("TransitionsRecord Id={TransitionId}")]
    public class TransitionsRecord : IKeyedEntity, ILogicalDeleteEntity
    {
        public TransitionsRecord()
        {
            RoleRightWorkflowTransitions = new HashSet<RoleRightWorkflowTransitionsRecord>();
            States = new HashSet<StatesRecord>();
            TransitionActions = new HashSet<TransitionActionsRecord>();
            TransitionsStartStates = new HashSet<TransitionsStartStatesRecord>();
            Workflows = new HashSet<WorkflowsRecord>();
        }

        public long TransitionId { get; set; }
        /// <summary>
        /// ArrivalStateId is a single non-null state id, while the States and
        /// TransitionsStartStates collections hold other links to states.
        /// </summary>
        public long ArrivalStateId { get; set; }
        public string InternalName { get; set; }
        public string InternalDescription { get; set; }
        public bool IsStart { get; set; }
        public System.DateTime CreationTime { get; set; }
        public long CreationUserId { get; set; }
        public System.DateTime? DeleteTime { get; set; }
        public long? DeleteUserId { get; set; }

        public virtual StatesRecord States1 { get; set; }
        public virtual UsersRecord Users { get; set; }
        public virtual UsersRecord Users1 { get; set; }
        public virtual ICollection<RoleRightWorkflowTransitionsRecord> RoleRightWorkflowTransitions { get; set; }
        public virtual ICollection<StatesRecord> States { get; set; }
        /// <summary>
        /// TransitionActions items carry their own ExecutionOrder; the default HashSet keeps no
        /// order itself.
        /// </summary>
        public virtual ICollection<TransitionActionsRecord> TransitionActions { get; set; }
        public virtual ICollection<TransitionsStartStatesRecord> TransitionsStartStates { get; set; }
        public virtual ICollection<WorkflowsRecord> Workflows { get; set; }

        public bool IsNew
        {
            get
            {
                return (EntityId == null);
            }
        }

        public long? EntityId
        {
            get { return TransitionId == 0 ? (long?)null : TransitionId; }
        }
    }
}

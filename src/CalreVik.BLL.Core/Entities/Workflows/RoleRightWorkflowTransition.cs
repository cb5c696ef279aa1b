/*
 * Records whether a role may execute a workflow transition, holding the role and transition ids
 * and an AllowExecution flag. It counts as new until an id is assigned, and its validation reports
 * no errors.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Entities.Workflows
{
    [DebuggerDisplay("RoleRightWorkflowTransition Id={Id}")]
    public class RoleRightWorkflowTransition : IIdentifiable, IValidatable
    {
        public bool IsNew => !Id.HasValue;
        
        public string PrintableIdentifier
        {
            // Prints "null" in place of the id while the record is new, for example
            // "RoleRightWorkflowTransition:null".
            get { return "RoleRightWorkflowTransition:" + Id.SafeToString(forNull: "null"); }
        }


        /* Properties */

        /// <summary>
        /// Id
        /// Columns type: bigint
        /// </summary>
        public long? Id { get; set; } // id

        /// <summary>
        /// References Role.id
        /// Columns type: bigint
        /// </summary>
        public long? RoleId { get; set; } // role_id

        /// <summary>
        /// References Transition.id
        /// Columns type: bigint
        /// </summary>
        public long? TransitionId { get; set; } // transition_id

        /// <summary>
        /// Columns type: bit
        /// </summary>
        public bool AllowExecution { get; set; } // allow_execution

        // Validation
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            // Deferred like any iterator: a null factory throws NullReferenceException only when
            // the sequence is enumerated.
            if (modelAnomalyFactory == null)
                throw new NullReferenceException("modelAnomalyFactory");
            yield break;
        }


        /// <summary>
        /// Uses a throwaway SimpleEntityModelErrorFactory; the result is true unless Validate
        /// yields an error, and it yields none.
        /// </summary>
        public bool IsValid()
        {
            IEntityModelErrorFactory entityModelErrorFactory = new SimpleEntityModelErrorFactory();
            return !Validate(entityModelErrorFactory).Any();
        }
    }
}

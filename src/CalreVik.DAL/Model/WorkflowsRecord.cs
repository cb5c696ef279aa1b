/*
 * Entity for a workflow, keyed by WorkflowId, with a name, a description, an enabled flag and an
 * optional default transition, set through DefaultTransitionId and the Transitions navigation
 * property. It records creation and logical-delete audit data and has two navigation properties to
 * users. It holds collections of metadata-type links, states and field value updates, all of which
 * the constructor starts empty.
 */
using CalreVik.Framework.DAL.Types;
using System;
using System.Collections.Generic;

namespace CalreVik.DAL.Model
{
    [System.Diagnostics.DebuggerDisplay("WorkflowsRecord Id={WorkflowId}")]
	public class WorkflowsRecord : IKeyedEntity, ILogicalDeleteEntity
    {
		// Primary Key
		public long WorkflowId{ get; set; }
		// Functional Fields
		public long? DefaultTransitionId{ get; set; }
		public string InternalName{ get; set; }
		public string InternalDescription{ get; set; }
		public bool Enabled{ get; set; }
		// Technical Fields
		public DateTime CreationTime { get; set; }
		public long CreationUserId { get; set; }
		public DateTime? DeleteTime { get; set; }
		public long? DeleteUserId { get; set; }
		
		// Navigation Properties
		public virtual UsersRecord Users { get; set; }
		public virtual TransitionsRecord Transitions { get; set; }
		public virtual UsersRecord Users1 { get; set; }
		public virtual ICollection<MetadataTypesWorkflowsRecord> MetadataTypesWorkflows { get; set; }
		public virtual ICollection<StatesRecord> States { get; set; }
		public virtual ICollection<UpdateWorkflowFieldValuesRecord> UpdateWorkflowFieldValues { get; set; }
		
        public bool IsNew => EntityId == null;

        public long? EntityId
        {
            get
            {
                // A key of 0 means unsaved, so EntityId is null and IsNew is true.
                if (WorkflowId == 0)
                    return null;
                return WorkflowId;
            }
        }

        public WorkflowsRecord()
		{
			// All three collections start empty rather than null, so related records can be added
			// to a new workflow directly.
			MetadataTypesWorkflows = new HashSet<MetadataTypesWorkflowsRecord>();
			States = new HashSet<StatesRecord>();
			UpdateWorkflowFieldValues = new HashSet<UpdateWorkflowFieldValuesRecord>();

		}

	}

}

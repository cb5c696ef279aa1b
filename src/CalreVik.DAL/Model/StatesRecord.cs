/*
 * Models one state of a workflow: its WorkflowId, name, description, display color, start and
 * final flags, an optional expiration transition with a day count, and creation and deletion audit
 * fields. It also carries six collections for associations, metadata, metadata state histories,
 * visibility options, transitions and transition start states, each started empty by the
 * constructor. As with the other records, a zero StateId makes IsNew true.
 */
using CalreVik.Framework.DAL.Types;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("StatesRecord Id={StateId}")]
    public class StatesRecord : IKeyedEntity, ILogicalDeleteEntity
    {
        public StatesRecord()
        {
            Associations = new HashSet<AssociationsRecord>();
            Metadata = new HashSet<MetadataRecord>();
            MetadataStatesHistories = new HashSet<MetadataStatesHistoriesRecord>();
            StatesMetadataVisibilityOptions = new HashSet<StatesMetadataVisibilityOptionsRecord>();
            Transitions1 = new HashSet<TransitionsRecord>();
            TransitionsStartStates = new HashSet<TransitionsStartStatesRecord>();
        }

        public long StateId { get; set; }
        public long WorkflowId { get; set; }
        /// <summary>
        /// ExpirationTransitionId and DaysBeforeExpiration are both nullable and set independently;
        /// this type does not require one when the other is present.
        /// </summary>
        public long? ExpirationTransitionId { get; set; }
        public string InternalName { get; set; }
        public string InternalDescription { get; set; }
        public string DisplayColor { get; set; }
        public int? DaysBeforeExpiration { get; set; }
        /// <summary>
        /// IsStart and IsFinal are separate flags, so the type itself allows a state to be both or
        /// neither.
        /// </summary>
        public bool IsStart { get; set; }
        public bool IsFinal { get; set; }
        public DateTime CreationTime { get; set; }
        public long CreationUserId { get; set; }
        public DateTime? DeleteTime { get; set; }
        public long? DeleteUserId { get; set; }

        public virtual UsersRecord Users { get; set; }
        public virtual UsersRecord Users1 { get; set; }
        public virtual TransitionsRecord Transitions { get; set; }
        public virtual WorkflowsRecord Workflows { get; set; }
        public virtual ICollection<AssociationsRecord> Associations { get; set; }
        public virtual ICollection<MetadataRecord> Metadata { get; set; }
        public virtual ICollection<MetadataStatesHistoriesRecord> MetadataStatesHistories { get; set; }
        public virtual ICollection<StatesMetadataVisibilityOptionsRecord> StatesMetadataVisibilityOptions { get; set; }
        public virtual ICollection<TransitionsRecord> Transitions1 { get; set; }
        public virtual ICollection<TransitionsStartStatesRecord> TransitionsStartStates { get; set; }

        public bool IsNew
        {
            get
            {
                return (EntityId == null);
            }
        }

        public long? EntityId
        {
            get { return StateId == 0 ? (long?)null : StateId; }
        }
    }
}

/*
 * Links a workflow, an event trigger and a field value by their three ids, with a navigation
 * property to each record. It counts as new until UpdateWorkflowFieldValuesId is non-zero.
 */
using CalreVik.Framework.DAL.Types;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("UpdateWorkflowFieldValuesRecord Id={UpdateWorkflowFieldValuesId}")]
    public class UpdateWorkflowFieldValuesRecord : IKeyedEntity
    {
        public long UpdateWorkflowFieldValuesId { get; set; }
        /// <summary>
        /// The three ids are plain long, not nullable, so none of them can be null; an unset one
        /// stays 0.
        /// </summary>
        public long WorkflowId { get; set; }
        public long EventTriggerId { get; set; }
        public long FieldValueId { get; set; }

        public virtual EventTriggersRecord EventTriggers { get; set; }
        public virtual FieldValuesRecord FieldValues { get; set; }
        public virtual WorkflowsRecord Workflows { get; set; }

        #region IKeyedEntity method implementations

        public bool IsNew => EntityId.HasValue == false;

        public long? EntityId
        {
            get
            {
                if (UpdateWorkflowFieldValuesId != 0)
                    return UpdateWorkflowFieldValuesId;
                return null;
            }
        }

        #endregion IKeyedEntity method implementations
    }
}

/*
 * Records one failed stored procedure call (schema, procedure, parameter name, value and type,
 * error text) with the time it ran, plus catch-up and logical-deletion stamps. MarkForDeletion
 * stamps the deletion and raises DeleteAtNextSave, whose setter is internal to the assembly.
 * Validate requires a procedure name and an execution time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Entities.Meta
{
    /// <summary>
    /// A stored procedure call that failed, kept with its parameter so that it can be caught up
    /// later (CatchUpTime/CatchUpUserId) or deleted.
    /// </summary>
    [DebuggerDisplay("StoredProcedureExecutionFailed Id={Id}")]
    public class StoredProcedureExecutionFailed : IIdentifiable, IValidatable, ILogicalDelete
    {
        public long? Id { get; set; }

        public bool IsNew => !Id.HasValue;

        public string PrintableIdentifier => "StoredProcedureExecutionFailed:" + Id.SafeToString("null");

        public string Schema { get; set; }

        public string StoredProcedure { get; set; }

        public string ParameterName { get; set; }

        public string Parameter { get; set; }

        public string ParameterType { get; set; }

        public string ErrorMessage { get; set; }

        public DateTime? ExecutionTime { get; set; }

        public DateTime? CatchUpTime { get; set; }

        public long? CatchUpUserId { get; set; }

        public DateTime? DeleteTime { get; set; }

        public long? DeleteUserId { get; set; }

        /// <summary>
        /// Raised only by MarkForDeletion; the internal setter keeps code outside this assembly
        /// from changing it.
        /// </summary>
        public bool DeleteAtNextSave { get; internal set; }

        /// <summary>
        /// Deletion state comes only from DeleteTime, so assigning DeleteTime directly also counts
        /// as deleted.
        /// </summary>
        public bool IsDeleted => DeleteTime != null;

        /// <summary>
        /// The DeleteAtNextSave check must stay ahead of IsDeleted. After a first call DeleteTime
        /// is set, so a second call returns quietly instead of throwing "already deleted". Any
        /// deletionId throws NotImplementedException, and an entity without Id cannot be marked.
        /// </summary>
        public void MarkForDeletion(long? deleteUserId = null, long? deletionId = null)
        {
            if (deletionId.HasValue)
                throw new NotImplementedException("The StoredProcedureExecutionFailed entity does not support deletions");
            if (DeleteAtNextSave)
                return;
            if (IsDeleted)
                throw new InvalidOperationException($"{nameof(StoredProcedureExecutionFailed)} with {nameof(Id)} {Id} : unable to delete an entity already deleted");
            if (IsNew)
                throw new InvalidOperationException($"{nameof(StoredProcedureExecutionFailed)} : unable to delete an entity with PK = null");
            // Stamped in UTC; a null deleteUserId is stored as given.
            DeleteTime = DateTime.UtcNow;
            DeleteUserId = deleteUserId;
            DeleteAtNextSave = true;
        }

        /// <summary>
        /// Runs lazily, so a null factory throws only once enumeration starts. A blank or
        /// whitespace-only StoredProcedure and a missing ExecutionTime each yield one RequiredValue
        /// error, so there are at most two errors.
        /// </summary>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory == null)
            {
                throw new NullReferenceException("modelAnomalyFactory");
            }

            if (string.IsNullOrWhiteSpace(StoredProcedure))
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.RequiredValue, nameof(StoredProcedure));
            }

            if (ExecutionTime == null)
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.RequiredValue, nameof(ExecutionTime));
            }
        }

        public bool IsValid()
        {
            return !Validate(new SimpleEntityModelErrorFactory()).Any();
        }
    }
}

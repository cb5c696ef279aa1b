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
    /// <summary>
    /// One row per action run on either a metadata instance or an association. Nothing here forces
    /// exactly one of the two IDs.
    /// </summary>
    [DebuggerDisplay("ActionsHistory Id={Id}")]
    public class ActionsHistory : IIdentifiable, IValidatable, ICreationTracking
    {
        /// <summary>
        /// An entity counts as new until the store assigns its Id.
        /// </summary>
        public bool IsNew => !Id.HasValue;
        
        public string PrintableIdentifier
        {
            get { return "ActionsHistory:" + Id.SafeToString(forNull: "null"); }
        }
        
        /* Properties */

        /// <summary>
        /// Id
        /// Columns type: bigint
        /// </summary>
        public long? Id { get; set; } // id

        /// <summary>
        /// References Association.id
        /// Columns type: bigint
        /// </summary>
        public long? AssociationId { get; set; } // association_id

        /// <summary>
        /// References MetadataInstance.id
        /// Columns type: bigint
        /// </summary>
        public long? MetadataId { get; set; } // metadata_id

        /// <summary>
        /// References Action.id
        /// Columns type: bigint
        /// </summary>
        public long? ActionId { get; set; } // action_id

        /// <summary>
        /// Columns type: int
        /// </summary>
        public int? Status { get; set; } // status

        /// <summary>
        /// Comment about the action
        /// Columns type: varchar(255)
        /// Columns may be null: YES
        /// </summary>
        public string Message { get; set; } // message



        /// <summary>
        /// Creation time
        /// Columns type: datetime
        /// Columns may be null: YES
        /// </summary>
        public DateTime? CreationTime { get; internal set; } // creation_time

        /// <summary>
        /// References User.id
        /// Columns type: bigint
        /// Columns may be null: YES
        /// </summary>
        public long? CreationUserId { get; internal set; } // creation_user_id

        // Validation
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            // This check is deferred until the sequence is enumerated, as with any yield-based
            // method.
            if (modelAnomalyFactory == null)
                throw new NullReferenceException("modelAnomalyFactory");
            yield break;
        }
        
        public bool IsValid()
        {
            IEntityModelErrorFactory entityModelErrorFactory = new SimpleEntityModelErrorFactory();
            return !Validate(entityModelErrorFactory).Any();
        }
    }
}

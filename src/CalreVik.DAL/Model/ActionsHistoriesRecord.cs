/*
 * Entity for one action history row, tied to an action and a creating user, and optionally to an
 * association or a metadata.
 */
using CalreVik.Framework.DAL.Types;
using System;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    /// <summary>
    /// One run of a workflow action on a metadata or an association.
    /// </summary>
    [DebuggerDisplay("ActionsHistoriesRecord Id={ActionsHistoryId}")]
    public class ActionsHistoriesRecord : IKeyedEntity
    {
        public long ActionsHistoryId { get; set; }
        /// <summary>
        /// This and MetadataId are both nullable; nothing in this class requires either of them to
        /// be set.
        /// </summary>
        public long? AssociationId { get; set; }
        public long? MetadataId { get; set; }
        public long ActionId { get; set; }
        /// <summary>
        /// Nullable, so a row can be stored with no status next to its Message.
        /// </summary>
        public int? Status { get; set; }
        public string Message { get; set; }
        public DateTime CreationTime { get; set; }
        public long CreationUserId { get; set; }

        public virtual ActionsRecord Actions { get; set; }
        public virtual AssociationsRecord Associations { get; set; }
        public virtual MetadataRecord Metadata { get; set; }
        public virtual UsersRecord Users { get; set; }

        public bool IsNew => EntityId == null;

        /// <summary>
        /// Turns an unsaved key of 0 into null, which IsNew tests.
        /// </summary>
        public long? EntityId => ActionsHistoryId == 0 ? (long?)null : ActionsHistoryId;
    }
}

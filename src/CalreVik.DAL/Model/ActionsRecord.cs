/*
 * Entity for an action that belongs to one category and is referenced by history rows and
 * transition actions.
 */
using CalreVik.Framework.DAL.Types;
using System.Collections.Generic;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("ActionsRecord Id={ActionId}")]
    public class ActionsRecord : IKeyedEntity
    {
        public ActionsRecord()
        {
            // Both collections start empty so the navigation sets are not null on a new instance.
            ActionsHistories = new HashSet<ActionsHistoriesRecord>();
            TransitionActions = new HashSet<TransitionActionsRecord>();
        }

        public long ActionId { get; set; }
        /// <summary>
        /// Not nullable, so every action names a category.
        /// </summary>
        public long ActionCategoryId { get; set; }
        public string InternalName { get; set; }
        public string InternalDescription { get; set; }
        public int? DisplayOrder { get; set; }

        public virtual ActionCategoriesRecord ActionCategories { get; set; }
        public virtual ICollection<ActionsHistoriesRecord> ActionsHistories { get; set; }
        public virtual ICollection<TransitionActionsRecord> TransitionActions { get; set; }

        public bool IsNew => EntityId == null;

        /// <summary>
        /// Key 0 means unsaved: EntityId is null and IsNew is true.
        /// </summary>
        public long? EntityId => ActionId == 0 ? (long?)null : ActionId;
    }
}

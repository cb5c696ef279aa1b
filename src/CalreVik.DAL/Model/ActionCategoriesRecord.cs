/*
 * Entity for an action category and the actions it groups, keyed by ActionCategoryId.
 */
using CalreVik.Framework.DAL.Types;
using System.Collections.Generic;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("ActionCategoriesRecord Id={ActionCategoryId}")]
    public class ActionCategoriesRecord : IKeyedEntity
    {
        public ActionCategoriesRecord()
        {
            // Starts with an empty set so Actions is not null on a freshly built instance.
            Actions = new HashSet<ActionsRecord>();
        }

        public long ActionCategoryId { get; set; }
        public string InternalName { get; set; }
        public string InternalDescription { get; set; }
        public int? DisplayOrder { get; set; }

        public virtual ICollection<ActionsRecord> Actions { get; set; }

        public bool IsNew => EntityId == null;

        /// <summary>
        /// A key of 0 yields null and so IsNew true; a key of 7 yields 7 and IsNew false.
        /// </summary>
        public long? EntityId => ActionCategoryId == 0 ? (long?)null : ActionCategoryId;
    }
}

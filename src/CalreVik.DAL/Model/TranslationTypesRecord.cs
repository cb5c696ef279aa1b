/*
 * Holds one translation type row, with a name, a description and an optional display order, plus
 * the groups that point to it.
 */
using CalreVik.Framework.DAL.Types;
using System.Collections.Generic;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("TranslationTypesRecord Id={TranslationTypeId}")]
    public class TranslationTypesRecord : IKeyedEntity
    {
        public TranslationTypesRecord()
        {
            // Starting with an empty set lets code enumerate or add groups to a new type without a
            // null check.
            TranslationGroups = new HashSet<TranslationGroupsRecord>();
        }

        public long TranslationTypeId { get; set; }
        public string InternalName { get; set; }
        public string InternalDescription { get; set; }
        public int? DisplayOrder { get; set; }

        public virtual ICollection<TranslationGroupsRecord> TranslationGroups { get; set; }

        #region IKeyedEntity method implementations

        public bool IsNew => EntityId.HasValue == false;

        public long? EntityId
        {
            get
            {
                // A zero key is read as not yet stored.
                if (TranslationTypeId != 0)
                    return TranslationTypeId;
                return null;
            }
        }

        #endregion IKeyedEntity method implementations
    }
}

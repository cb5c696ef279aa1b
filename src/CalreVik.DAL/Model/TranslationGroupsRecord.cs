/*
 * Holds one translation group row: its key, type id, description and update flag, a link to its
 * type, and the items in it. EntityId and IsNew report whether TranslationGroupId has been
 * assigned yet.
 */
using CalreVik.Framework.DAL.Types;
using System.Collections.Generic;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("TranslationGroupsRecord Id={TranslationGroupId}")]
    public class TranslationGroupsRecord : IKeyedEntity
    {
        public TranslationGroupsRecord()
        {
            // The items set starts empty rather than null, so callers can add items right away.
            // HashSet compares by reference here, so the same instance is kept only once.
            TranslationItems = new HashSet<TranslationItemsRecord>();
        }

        public long TranslationGroupId { get; set; }
        public long TranslationTypeId { get; set; }
        public string TranslationGroupKey { get; set; }
        public string InternalDescription { get; set; }
        public bool UserUpdatable { get; set; }

        public virtual TranslationTypesRecord TranslationTypes { get; set; }
        public virtual ICollection<TranslationItemsRecord> TranslationItems { get; set; }

        #region IKeyedEntity method implementations

        public bool IsNew => EntityId.HasValue == false;

        public long? EntityId
        {
            get
            {
                // Zero counts as no id: 0 gives a null EntityId and IsNew true, while 42 gives 42.
                if (TranslationGroupId != 0)
                    return TranslationGroupId;
                return null;
            }
        }

        #endregion IKeyedEntity method implementations
    }
}

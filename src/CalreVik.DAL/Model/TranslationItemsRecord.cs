/*
 * Holds one translation item row, which belongs to a group through TranslationGroupId and owns the
 * labels for that item. EntityId and IsNew report whether it has an id yet.
 */
using CalreVik.Framework.DAL.Types;
using System.Collections.Generic;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("TranslationItemsRecord Id={TranslationItemId}")]
    public class TranslationItemsRecord : IKeyedEntity
    {
        public TranslationItemsRecord()
        {
            // Starts the labels set empty so labels can be added before anything else fills it.
            TranslationLabels = new HashSet<TranslationLabelsRecord>();
        }

        public long TranslationItemId { get; set; }
        public long TranslationGroupId { get; set; }
        public long? ElementId { get; set; }
        public string ElementStringKey { get; set; }
        public string InternalDescription { get; set; }
        public bool UserUpdatable { get; set; }

        public virtual TranslationGroupsRecord TranslationGroups { get; set; }
        public virtual ICollection<TranslationLabelsRecord> TranslationLabels { get; set; }

        #region IKeyedEntity method implementations

        public bool IsNew => EntityId.HasValue == false;

        public long? EntityId
        {
            get
            {
                // A TranslationItemId of 0 yields null, so IsNew is true; any other value,
                // negative included, is returned as is.
                if (TranslationItemId != 0)
                    return TranslationItemId;
                return null;
            }
        }

        #endregion IKeyedEntity method implementations
    }
}

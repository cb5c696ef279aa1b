/*
 * Entity for one metadata family, the top of the family, category and type chain; its
 * MetadataCategories point to it through MetadataFamilyId. A zero id means unsaved, so IsNew stays
 * true until the database assigns a key.
 */
using CalreVik.Framework.DAL.Types;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("MetadataFamiliesRecord Id={MetadataFamilyId}")]
    public class MetadataFamiliesRecord : IKeyedEntity
    {
        public MetadataFamiliesRecord()
        {
            this.MetadataCategories = new HashSet<MetadataCategoriesRecord>();
        }
    
        public long MetadataFamilyId { get;  set; }
        public string InternalName { get;  set; }
        public string InternalDescription { get;  set; }
        public Nullable<int> DisplayOrder { get;  set; }
    
        public virtual ICollection<MetadataCategoriesRecord> MetadataCategories { get;  set; }
        #region Interface implementations
        public bool IsNew
        {
            get { return !EntityId.HasValue; }
        }
        /// <summary>
        /// This entity have a singular id key
        /// </summary>
        public long? EntityId
        {
            get { return MetadataFamilyId == default(long) ? null : (long?)MetadataFamilyId; }
        }
    #endregion
    }
}

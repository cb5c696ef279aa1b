/*
 * Entity for one metadata category row. It belongs to one family through MetadataFamilyId and the
 * MetadataFamilies navigation, and it holds the MetadataTypes that point to it. An id of zero
 * means the record has not been saved.
 */
using CalreVik.Framework.DAL.Types;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("MetadataCategoriesRecord Id={MetadataCategoryId}")]
    public class MetadataCategoriesRecord : IKeyedEntity
    {
        public MetadataCategoriesRecord()
        {
            this.MetadataTypes = new HashSet<MetadataTypesRecord>();
        }
    
        public long MetadataCategoryId { get;  set; }
        public long MetadataFamilyId { get;  set; }
        public string InternalName { get;  set; }
        public string InternalDescription { get;  set; }
        public Nullable<int> DisplayOrder { get;  set; }
        public string Color { get;  set; }
    
        public virtual MetadataFamiliesRecord MetadataFamilies { get;  set; }
        public virtual ICollection<MetadataTypesRecord> MetadataTypes { get;  set; }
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
            // Maps the unsaved default 0 to null. For example, id 0 gives null and IsNew true,
            // while id 7 gives 7 and IsNew false.
            get { return MetadataCategoryId == default(long) ? null : (long?)MetadataCategoryId; }
        }
    #endregion
    }
}

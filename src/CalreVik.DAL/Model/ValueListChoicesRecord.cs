/*
 * Entity for one choice within a value list, keyed by ValueListChoiceId and tied to its owning
 * list by ValueListId and the ValueLists navigation property. It also holds a ValueLists1
 * collection of lists and carries logical-delete time and user fields. It reports itself as new
 * while its key is still 0.
 */
using CalreVik.Framework.DAL.Types;
using System;
using System.Collections.Generic;

namespace CalreVik.DAL.Model
{
    [System.Diagnostics.DebuggerDisplay("ValueListChoicesRecord Id={ValueListChoiceId}")]
	public class ValueListChoicesRecord : IKeyedEntity, ILogicalDeleteEntity
    {
		// Primary Key
		public long ValueListChoiceId{ get; set; }
		// Functional Fields
		public long ValueListId{ get; set; }
		public string InternalName{ get; set; }
		public string InternalDescription{ get; set; }
		public bool IsDefault{ get; set; }
		public bool IsTranslatable{ get; set; }
		public int? DisplayOrder{ get; set; }
		// Technical Fields
		public string PictureKey{ get; set; }
		public DateTime CreationTime { get; set; }
		public long CreationUserId { get; set; }
		public DateTime? DeleteTime { get; set; }
		public long? DeleteUserId { get; set; }
		
		// Navigation Properties
		public virtual ValueListsRecord ValueLists { get; set; }
		public virtual ICollection<ValueListsRecord> ValueLists1 { get; set; }
		
        public bool IsNew => EntityId == null;

        public long? EntityId
        {
            get
            {
                // A key of 0 yields a null EntityId, which makes IsNew true.
                if (ValueListChoiceId == 0)
                    return null;
                return ValueListChoiceId;
            }
        }

        public ValueListChoicesRecord()
		{
			// The set starts empty rather than null, so related lists can be added without a null
			// check.
			ValueLists1 = new HashSet<ValueListsRecord>();

		}

	}

}

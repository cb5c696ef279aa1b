/*
 * Entity for a value list, keyed by ValueListId, with settings for user-added values, a selection
 * limit, ordering and picture use, plus creation and logical-delete audit fields. A list can point
 * to a choice through the nullable ValueListChoiceParentId and the ValueListChoices1 property. It
 * holds its choices and its field domain properties in two collections that the constructor starts
 * empty.
 */
using CalreVik.Framework.DAL.Types;
using System;
using System.Collections.Generic;

namespace CalreVik.DAL.Model
{
    [System.Diagnostics.DebuggerDisplay("ValueListsRecord Id={ValueListId}")]
	public class ValueListsRecord : IKeyedEntity, ILogicalDeleteEntity
    {
		// Primary Key
		public long ValueListId{ get; set; }
		// Functional Fields
		public long? ValueListChoiceParentId{ get; set; }
		public string InternalName{ get; set; }
		public string InternalDescription{ get; set; }
		public bool UserCanAddValues{ get; set; }
		/// <summary>
		/// This is nullable, so a list can be stored with no selection count value.
		/// </summary>
		public int? MaxSelectionCount{ get; set; }
		public int? DisplayOrder{ get; set; }
		public bool AlphabeticalSort{ get; set; }
		// Technical Fields
		public DateTime CreationTime { get; set; }
		public long CreationUserId { get; set; }
		public DateTime? DeleteTime { get; set; }
		public long? DeleteUserId { get; set; }
		public bool IsProtected { get; set; }
		public bool IsPictureList { get; set; }
		
		// Navigation Properties
		public virtual ValueListChoicesRecord ValueListChoices1 { get; set; }
		public virtual ICollection<FieldDomainPropertiesRecord> FieldDomainProperties { get; set; }
		public virtual ICollection<ValueListChoicesRecord> ValueListChoices { get; set; }
		
        public bool IsNew => EntityId == null;

        public long? EntityId
        {
            get
            {
                // A key of 0 means unsaved: ValueListId 0 gives a null EntityId and makes IsNew
                // true.
                if (ValueListId == 0)
                    return null;
                return ValueListId;
            }
        }

        public ValueListsRecord()
		{
			// Both collections start empty rather than null, so related records can be added to a
			// new list directly.
			FieldDomainProperties = new HashSet<FieldDomainPropertiesRecord>();
			ValueListChoices = new HashSet<ValueListChoicesRecord>();

		}

	}

}

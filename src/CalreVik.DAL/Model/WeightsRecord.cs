/*
 * Entity for a weighting, keyed by WeightingId. It has a name and description, a display order,
 * visibility and default flags, and a collection of related fields.
 */
using CalreVik.Framework.DAL.Types;
using System.Collections.Generic;

namespace CalreVik.DAL.Model
{
    public class WeightsRecord : IKeyedEntity
    {
		// Primary Key
		public long WeightingId{ get; set; }
		// Functional Fields
		public string InternalName{ get; set; }
		public string InternalDescription{ get; set; }
		public int? DisplayOrder{ get; set; }
		public bool IsVisible{ get; set; }
		public bool IsDefault{ get; set; }
		
		// Navigation Properties
		public virtual ICollection<FieldsRecord> Fields { get; set; }
		
        public bool IsNew => EntityId == null;

        public long? EntityId
        {
            get
            {
                // WeightingId 0 marks an unsaved row, giving a null EntityId and making IsNew
                // true. Any other value is returned unchanged.
                if (WeightingId == 0)
                    return null;
                return WeightingId;
            }
        }

        public WeightsRecord()
		{
			// The collection starts empty rather than null, so fields can be added to a new
			// weighting directly.
			Fields = new HashSet<FieldsRecord>();

		}

	}

}

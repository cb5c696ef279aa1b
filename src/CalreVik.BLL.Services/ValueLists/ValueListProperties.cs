/*
 * Two data holders link a value list to metadata. One nests domain-by-field groups under a
 * metadata type and an association definition. The other holds a single domain and a single field
 * per instance.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Meta;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.ValueLists {

    public class ValueListProperties {
        /// <summary>
        /// CreateValueList in ValueListsManagementService flattens these groups across every
        /// ValueListProperties with SelectMany and saves them in one call.
        /// </summary>
        public IEnumerable<DomainsByField> DomainsByField { get; set; }
        public MetadataType MetadataType { get; set; }
        public AssociationDefinition AssociationDefinition { get; set; }


    }

    public class ValueListPropertiesFlatten {
        public Domain Domain { get; set; }
        public Field Field { get; set; }

        public MetadataType MetadataType { get; set; }

        public AssociationDefinition AssociationDefinition { get; set; }

    }
}

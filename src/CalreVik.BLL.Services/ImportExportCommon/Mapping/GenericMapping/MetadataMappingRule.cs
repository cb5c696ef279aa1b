/*
 * Maps import columns onto the fields of one metadata structure and can link to a parent
 * structure's rule and an association rule. AncestryKey names a rule by the metadata type ids
 * along its parent chain.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Services.Meta.Structure;

namespace CalreVik.BLL.Services.ImportExportCommon.Mapping.GenericMapping
{
    public class MetadataMappingRule
    {
        public List<FieldColumnMappingRule> Fields { get; set; }

        public MetadataStructure MetadataStructure { get; set; }

        public MetadataMappingRule ParentStructure { get; set; }

        public AssociationDefinitionMappingRule AssociationAncestryMappingRule { get; set; }

        public long LanguageId { get; set; }

        private string _ancestryKey = string.Empty;

        public string AncestryKey {
            get { return GetAncestryKey(); }
        }

        public MetadataMappingRule(MetadataStructure structure, List<FieldColumnMappingRule> fields)
        {
            MetadataStructure = structure;
            Fields = fields;
        }

        /// <summary>
        /// The key is built on first read and cached: type id 5 under a parent of type 2 that has
        /// no parent gives "5;2". A ParentStructure change made after that first read is not
        /// reflected.
        /// </summary>
        private string GetAncestryKey()
        {
            if (string.IsNullOrEmpty(_ancestryKey))
			{
				var ancestryKey = MetadataStructure.MetadataType.Id.ToString();

				if (ParentStructure != null)
				{
					ancestryKey = string.Join(';', ancestryKey, ParentStructure.AncestryKey);
				}
				_ancestryKey = ancestryKey;
			}
			return _ancestryKey;
		}
	}
}

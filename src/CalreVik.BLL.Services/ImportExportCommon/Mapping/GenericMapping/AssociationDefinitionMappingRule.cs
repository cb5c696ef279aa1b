/*
 * Groups the mapping of one association definition: its own field-column rules, plus one rule per
 * element.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Associations;

namespace CalreVik.BLL.Services.ImportExportCommon.Mapping.GenericMapping
{
    public class AssociationDefinitionMappingRule
    {
        public List<AssociationElementDefinitionMappingRule> Elements { get; set; }

        public AssociationDefinition AssociationDefinition { get; set; }

        public List<FieldColumnMappingRule> Fields { get; set; }

        /// <summary>
        /// Both lists start empty so that builders can add to them directly.
        /// </summary>
        public AssociationDefinitionMappingRule()
        {
            Fields = new List<FieldColumnMappingRule>();
            Elements = new List<AssociationElementDefinitionMappingRule>();
        }
    }
}

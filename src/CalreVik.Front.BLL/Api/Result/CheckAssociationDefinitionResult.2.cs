/*
 * Result of checking an association definition, adding the resolved definition and its nullable id
 * to the inherited status code and message list.
 */
using CalreVik.BLL.Core.Entities.Associations;
using System.Collections.Generic;

namespace CalreVik.Front.BLL.Api.Result
{
    public class CheckAssociationDefinitionResult : CheckElementResult
    {
        public AssociationDefinition AssociationDefinition { get; set; }
        public long? AssociationDefinitionId { get; set; }

        public CheckAssociationDefinitionResult()
        {
            Messages = new List<string>();
        }

    }
}

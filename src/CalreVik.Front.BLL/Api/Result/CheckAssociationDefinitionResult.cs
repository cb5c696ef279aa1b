/*
 * Result of checking an association definition, adding the found definition and its id to the base
 * status code and messages.
 */
using CalreVik.BLL.Core.Entities.Associations;

namespace CalreVik.Front.BLL.Api.Result
{
    public class CheckAssociationDefinitionResult : CheckElementResult
    {
        public AssociationDefinition AssociationDefinition { get; set; }
        public long? AssociationDefinitionId { get; set; }

        public CheckAssociationDefinitionResult()
        {
            Messages = new ();
        }
    }
}

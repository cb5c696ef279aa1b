/*
 * Result of an association definition operation: id, label name and description, the definition,
 * an outcome code and a PortalRefresh flag.
 */
using CalreVik.BLL.Core.Entities.Associations;

namespace CalreVik.BLL.Services.Associations.AssociationDefinitionManagement
{
   public class AssociationDefinitionResult
   {
      public long? Id { get; set; }

      public string LabelName { get; set; }

      public string LabelDescription { get; set; }

      public AssociationDefinition AssociationDefinition { get; set; }

      public AssociationDefinitionResultEnum AssociationDefinitionResultEnum { get; set; }
      public bool PortalRefresh { get; set; }
   }
}

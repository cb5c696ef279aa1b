using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Portal
{
    /// <summary>
    /// Service to manage the portal page 
    /// </summary>
    public interface IPortalPageService 
    {
        /// <summary>
        /// Get associations that should be shown in the portal
        /// </summary>
        /// <param name="initialMetadata"></param>
        /// <returns></returns>
        IEnumerable<AssociationInstance> GetRelatedAssociations(MetadataInstance initialMetadata);

        /// <summary>
        /// Association definitions shown on the portal page of the type.
        /// </summary>
        IEnumerable<AssociationDefinition> GetAssociationDefinitionsForPortal(MetadataType metadataType);


        /// <summary>
        /// With onlyVisibleInPortal true, definitions not visible in the portal are left out.
        /// </summary>
        IEnumerable<AssociationDefinition> GetFunctionalAssociationDefinitions(MetadataType metadataType, bool onlyVisibleInPortal);

        /// <summary>
        /// Child or target element definitions used to render the portal page of the type.
        /// </summary>
        IEnumerable<AssociationElementDefinition> GetChildOrTargetElementDefinitionsForPortal(MetadataType metadataType);
    }
}

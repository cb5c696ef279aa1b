using System.Collections.Generic;

using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Services.DataQuality
{
    /// <summary>
    /// Represente une entrée d'association.
    /// </summary>
    public class DataQualityAssociationInstance
    {
        /// <summary>
        /// Permettre de récuperer ou modifier l'instance d'association .
        /// </summary>
        public AssociationInstance Association { get; set; }

        /// <summary>
        /// Permettre de récuperer ou modifier l'instance de la définition d'association.
        /// </summary>
        public AssociationDefinition AssociationDefinition { get; set; }

        /// <summary>
        /// Permettre de récuperer ou modifier l'instance de la liste des metadonnées associés.
        /// </summary>
        public List<MetadataInstance> AssociationMetadata { get; set; }
    }
}

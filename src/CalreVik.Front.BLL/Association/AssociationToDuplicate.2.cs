/*
 * Serializable record naming an association, a metadata item and a link terminaison by id. The
 * parameterless constructor leaves all three at zero, and the other sets them together.
 */
using System;

namespace CalreVik.Front.BLL.Association
{
    [Serializable]
    public class AssociationToDuplicate
    {
        public long AssociationId { get; set; }

        public long MetadataId { get; set; }

        public long LinkTerminaisonId { get; set; }
        public AssociationToDuplicate()
        {
        }

        public AssociationToDuplicate(long associationId, long metadataId, long linkTerminaisonId)
        {
            AssociationId = associationId;
            MetadataId = metadataId;
            LinkTerminaisonId = linkTerminaisonId;
        }
    }
}

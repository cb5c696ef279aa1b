/*
 * Holds three identifiers, an association, a metadata and a link terminaison id, as one
 * serializable value; the parameterless constructor leaves all three at zero for serializers or
 * object initializers.
 */
using System;

namespace CalreVik.Front.BLL.Association;

[Serializable]
public class AssociationToDuplicate
{
    #region Constructors

    public AssociationToDuplicate()
    {
    }

    public AssociationToDuplicate(long associationId, long metadataId, long linkTerminaisonId)
    {
        AssociationId = associationId;
        MetadataId = metadataId;
        LinkTerminaisonId = linkTerminaisonId;
    }

    #endregion

    #region Properties

    public long AssociationId { get; set; }

    public long MetadataId { get; set; }

    public long LinkTerminaisonId { get; set; }

    #endregion
}

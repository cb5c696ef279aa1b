using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

/// <summary>
/// Entity class to match the table 'AssociationElements'.
/// </summary>
[DebuggerDisplay("AssociationElementsRecord Id={AssociationElementId}")]
public class AssociationElementsRecord : IKeyedEntity
{
    /// <summary>
    /// Zero marks an unsaved element, which ties one metadata item into one association.
    /// </summary>
    public long AssociationElementId { get; set; } // Primary Key
    public long AssociationId { get; set; }
    public long MetadataId { get; set; }
    /// <summary>
    /// This should match an element definition that belongs to the association's own
    /// AssociationDefinitionId, and nothing in this record enforces that.
    /// </summary>
    public long AssociationElementDefinitionId { get; set; }

    public virtual AssociationsRecord Associations { get; set; }

    public virtual AssociationElementDefinitionsRecord AssociationElementDefinitions { get; set; }

    public virtual MetadataRecord Metadata { get; set; }

    #region IKeyedEntity members implementation

    /// <summary>
    /// Flags if this is a new entity instance.
    /// </summary>
    public bool IsNew { get { return !EntityId.HasValue; } }

    /// <summary>
    /// Returns the unique entity id (null if new).
    /// </summary>
    public long? EntityId { get { return AssociationElementId == default(long) ? null : (long?)AssociationElementId; } }

    #endregion
}

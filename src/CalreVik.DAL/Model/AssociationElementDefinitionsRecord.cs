using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

/// <summary>
/// Entity class to match the table 'AssociationElementDefinitions'.
/// </summary>
[DebuggerDisplay("AssociationElementDefinitionsRecord Id={AssociationElementDefinitionId}")]
public class AssociationElementDefinitionsRecord : IKeyedEntity
{
    public AssociationElementDefinitionsRecord()
    {
        // The set starts empty so that elements can be added to a new definition before it is
        // saved.
        AssociationElements = new HashSet<AssociationElementsRecord>();
    }

    /// <summary>
    /// Zero marks an unsaved element definition for IsNew and EntityId.
    /// </summary>
    public long AssociationElementDefinitionId { get; set; } // Primary Key
    public long AssociationDefinitionId { get; set; }
    /// <summary>
    /// Each element definition ties one metadata type to one termination of the parent association
    /// definition.
    /// </summary>
    public long MetadataTypeId { get; set; }
    public long AssociationLinkTerminationId { get; set; }

    public virtual AssociationDefinitionsRecord AssociationDefinitions { get; set; }

    public virtual AssociationLinkTerminationsRecord AssociationLinkTerminations { get; set; }

    public virtual MetadataTypesRecord MetadataTypes { get; set; }

    public virtual ICollection<AssociationElementsRecord> AssociationElements { get; set; }

    #region IKeyedEntity members implementation

    /// <summary>
    /// Flags if this is a new entity instance.
    /// </summary>
    public bool IsNew { get { return !EntityId.HasValue; } }

    /// <summary>
    /// Returns the unique entity id (null if new).
    /// </summary>
    public long? EntityId { get { return AssociationElementDefinitionId == default(long) ? null : (long?)AssociationElementDefinitionId; } }

    #endregion
}

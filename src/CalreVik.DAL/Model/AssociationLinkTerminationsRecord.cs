/*
 * Holds one association link termination row: its link type id, internal name and description,
 * optional display order, and picture and style keys, with a reference to its
 * AssociationLinkTypesRecord. Two collections hold the element definitions and association
 * definitions that refer back to it. IsNew and EntityId treat an AssociationLinkTerminationId of 0
 * as not yet stored.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

/// <summary>
/// Entity class to match the table 'AssociationLinkTerminations'.
/// </summary>
[DebuggerDisplay("AssociationLinkTerminationsRecord Id={AssociationLinkTerminationId}")]
public class AssociationLinkTerminationsRecord : IKeyedEntity
{
    /// <summary>
    /// Both collections start as empty HashSets, so they are not null on a new instance. Neither
    /// element type overrides Equals, so membership is by reference, not by id.
    /// </summary>
    public AssociationLinkTerminationsRecord()
    {
        AssociationElementDefinitions = new HashSet<AssociationElementDefinitionsRecord>();
        AssociationDefinitions = new HashSet<AssociationDefinitionsRecord>();
    }

    public long AssociationLinkTerminationId { get; set; } // Primary Key
    public long AssociationLinkTypeId { get; set; }
    public string InternalName { get; set; }
    public string InternalDescription { get; set; }
    public int? DisplayOrder { get; set; }
    public string PictureKey { get; set; }
    public string StyleKey { get; set; }

    public virtual AssociationLinkTypesRecord AssociationLinkTypes { get; set; }

    public virtual ICollection<AssociationElementDefinitionsRecord> AssociationElementDefinitions { get; set; }

    public virtual ICollection<AssociationDefinitionsRecord> AssociationDefinitions { get; set; }

    #region IKeyedEntity members implementation

    /// <summary>
    /// Flags if this is a new entity instance.
    /// </summary>
    public bool IsNew { get { return !EntityId.HasValue; } }

    /// <summary>
    /// Returns the unique entity id (null if new).
    /// </summary>
    public long? EntityId { get { return AssociationLinkTerminationId == default(long) ? null : (long?)AssociationLinkTerminationId; } }

    #endregion
}

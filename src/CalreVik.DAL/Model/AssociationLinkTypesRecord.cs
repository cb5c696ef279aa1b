using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

/// <summary>
/// Entity class to match the table 'AssociationLinkTypes'.
/// </summary>
[DebuggerDisplay("AssociationLinkTypesRecord Id={AssociationLinkTypeId}")]
public class AssociationLinkTypesRecord : IKeyedEntity
{
    public AssociationLinkTypesRecord()
    {
        // All three collections start empty so that a new link type can be filled in before it is
        // saved.
        AssociationDefinitions = new HashSet<AssociationDefinitionsRecord>();
        AssociationLinkTerminations = new HashSet<AssociationLinkTerminationsRecord>();
        MetadataTypes = new HashSet<MetadataTypesRecord>();
    }

    /// <summary>
    /// Zero marks an unsaved link type for IsNew and EntityId.
    /// </summary>
    public long AssociationLinkTypeId { get; set; }
    public string InternalName { get; set; }
    public string InternalDescription { get; set; }
    /// <summary>
    /// DisplayOrder may be null, so any ordering must place link types that have no order.
    /// </summary>
    public int? DisplayOrder { get; set; }

    public virtual ICollection<AssociationDefinitionsRecord> AssociationDefinitions { get; set; }

    public virtual ICollection<AssociationLinkTerminationsRecord> AssociationLinkTerminations { get; set; }

    public virtual ICollection<MetadataTypesRecord> MetadataTypes { get; set; }

    #region IKeyedEntity members implementation

    /// <summary>
    /// Flags if this is a new entity instance.
    /// </summary>
    public bool IsNew { get { return !EntityId.HasValue; } }

    /// <summary>
    /// Returns the unique entity id (null if new).
    /// </summary>
    public long? EntityId { get { return AssociationLinkTypeId == default(long) ? null : (long?)AssociationLinkTypeId; } }

    #endregion
}

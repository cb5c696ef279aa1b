/*
 * Describes one association definition row: its link type, display and behaviour flags,
 * impact-analysis settings, and creation and delete stamps. It also holds references to the
 * related link type, users, element definitions, associations, fields and workflows. The
 * constructor starts four collections as empty HashSets. IsNew and EntityId are derived from
 * AssociationDefinitionId alone, and an id of 0 counts as not yet stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model;

/// <summary>
/// Entity class to match the table 'AssociationDefinitions'.
/// </summary>
[DebuggerDisplay("AssociationDefinitionsRecord Id={AssociationDefinitionId}")]
public class AssociationDefinitionsRecord : IKeyedEntity, ILogicalDeleteEntity
{
    /// <summary>
    /// Starting all four sets empty lets a new definition take children at once without null
    /// checks. AssociationElementDefinitionsRecord and AssociationsRecord do not override Equals or
    /// GetHashCode, so their sets compare by reference: one instance added twice is kept once, but
    /// two instances with the same id are both kept.
    /// </summary>
    public AssociationDefinitionsRecord()
    {
        AssociationElementDefinitions = new HashSet<AssociationElementDefinitionsRecord>();
        Associations = new HashSet<AssociationsRecord>();
        Fields = new HashSet<FieldsRecord>();
        MetadataTypesWorkflows = new HashSet<MetadataTypesWorkflowsRecord>();
    }

    public long AssociationDefinitionId { get; set; } // Primary Key
    public long AssociationLinkTypeId { get; set; }
    public int? DisplayOrder { get; set; }
    public bool ShowInPortalPage { get; set; }
    public bool UserDeletable { get; set; }
    public bool IsVisible { get; set; }
    public bool IsDataQuality { get; set; }
    public DateTime CreationTime { get; set; }
    public long? CreationUserId { get; set; }
    public DateTime? DeleteTime { get; set; }
    public long? DeleteUserId { get; set; }
    public bool RegroupInImpactAnalysis { get; set; }
    public bool IsReferenceData { get; set; }
    public long? ReferenceDataLinkTerminationId { get; set; }
    public bool DisplayFieldForImpactAnalysis { get; set; }
    public long? FieldIdForImpactAnalysis { get; set; }

    public virtual AssociationLinkTypesRecord AssociationLinkTypes { get; set; }

    /// <summary>
    /// Users and Users1 are both UsersRecord references, and their numbered names do not show which
    /// of CreationUserId or DeleteUserId each one belongs to.
    /// </summary>
    public virtual UsersRecord Users { get; set; }

    public virtual UsersRecord Users1 { get; set; }

    public virtual ICollection<AssociationElementDefinitionsRecord> AssociationElementDefinitions { get; set; }

    public virtual ICollection<AssociationsRecord> Associations { get; set; }

    public virtual ICollection<FieldsRecord> Fields { get; set; }

    public virtual ICollection<MetadataTypesWorkflowsRecord> MetadataTypesWorkflows { get; set; }
    public virtual AssociationLinkTerminationsRecord? AssociationLinkTerminations { get; set; }
    public virtual FieldsRecord? FieldDisplayForImpactAnalysis { get; set; }

    #region IKeyedEntity members implementation

    /// <summary>
    /// Flags if this is a new entity instance.
    /// </summary>
    public bool IsNew { get { return !EntityId.HasValue; } }

    /// <summary>
    /// Returns the unique entity id (null if new).
    /// </summary>
    public long? EntityId { get { return AssociationDefinitionId == default(long) ? null : (long?)AssociationDefinitionId; } }

    #endregion
}
